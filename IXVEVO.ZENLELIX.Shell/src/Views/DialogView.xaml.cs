namespace IXVEVO.ZENLELIX.Shell.Views
{
    using System.Windows;
    using System.Windows.Controls;

    using Caliburn.Micro;

    /// <summary>
    /// Dialog window; it can be dragged by its title bar.
    /// </summary>
    public partial class DialogView : Window
    {
        public DialogView()
        {
            // InitializeComponent must run first, or TitleGrid is still null below.
            this.InitializeComponent();
            this.TitleGrid.MouseLeftButtonDown += delegate { this.DragMove(); };
        }
    }
}
