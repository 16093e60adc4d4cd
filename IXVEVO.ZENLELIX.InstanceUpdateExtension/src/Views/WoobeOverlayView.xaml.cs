/*
 * WPF code-behind for an overlay control whose content is declared in XAML.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for WoobeOverlayView.xaml
    /// </summary>
    public partial class WoobeOverlayView : UserControl
    {
        public WoobeOverlayView()
        {
            // Loads the paired markup, so named elements exist only afterwards.
            InitializeComponent();
        }
    }
}
