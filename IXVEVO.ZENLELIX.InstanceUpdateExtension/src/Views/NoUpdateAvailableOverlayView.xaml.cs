/*
 * WPF code-behind for an overlay control; all layout and content come from XAML.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for NoUpdateAvailableOverlayView.xaml
    /// </summary>
    public partial class NoUpdateAvailableOverlayView : UserControl
    {
        public NoUpdateAvailableOverlayView()
        {
            // Loads the paired markup, so this must run before any named element is used.
            InitializeComponent();
        }
    }
}
