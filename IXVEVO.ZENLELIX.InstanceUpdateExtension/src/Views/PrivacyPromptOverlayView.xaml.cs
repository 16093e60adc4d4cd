/*
 * WPF code-behind for a privacy prompt overlay, defined fully in its XAML.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for PrivacyPromptOverlayView.xaml
    /// </summary>
    public partial class PrivacyPromptOverlayView : UserControl
    {
        public PrivacyPromptOverlayView()
        {
            // Builds the control from the paired markup and wires its named elements.
            InitializeComponent();
        }
    }
}
