/*
 * WPF code-behind for the extension's main view, whose content lives entirely in XAML.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for InstanceUpdateExtensionView.xaml
    /// </summary>
    public partial class InstanceUpdateExtensionView : UserControl
    {
        public InstanceUpdateExtensionView()
        {
            // Builds the element tree from the paired XAML markup and connects its named fields.
            InitializeComponent();
        }
    }
}
