/*
 * WPF code-behind for an update overlay control, with no behaviour beyond XAML loading.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for UpdateAvailableOverlayView.xaml
    /// </summary>
    public partial class UpdateAvailableOverlayView : UserControl
    {
        public UpdateAvailableOverlayView()
        {
            // Creates the elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
