/*
 * Window code-behind that builds its XAML layout, lets the user drag the window by its title grid,
 * and logs an info message when construction finishes.
 */
namespace IXVEVO.ZENLELIX.Shell.Views
{
    using System.Windows;

    using Caliburn.Micro;

    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : Window
    {
        #region Static Fields

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILog Log = LogManager.GetLog(typeof(ShellView));

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The shell view.
        /// </summary>
        public ShellView()
        {
            // This must run first because it creates TitleGrid from the XAML; subscribing before
            // it would hit a null field.
            this.InitializeComponent();
            // DragMove needs the left button held down, so it is attached to MouseLeftButtonDown.
            this.TitleGrid.MouseLeftButtonDown += delegate { this.DragMove(); };
            Log.Info("Shell View Created");
        }

        #endregion
    }
}
