namespace IXVEVO.ZENLELIX.Shell.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Caliburn.Micro;

    /// <summary>
    /// Window for the localization settings; it can be dragged by its title bar.
    /// </summary>
    public partial class LocalizationSettingsView : Window
    {
        /// <summary>
        /// Drag behaviour is wired here, in code, rather than in the XAML.
        /// </summary>
        public LocalizationSettingsView()
        {
            this.InitializeComponent();
            // DragMove only works while the left button is down, so it is hooked to
            // MouseLeftButtonDown.
            this.TitleGrid.MouseLeftButtonDown += delegate { this.DragMove(); };
        }
    }
}
