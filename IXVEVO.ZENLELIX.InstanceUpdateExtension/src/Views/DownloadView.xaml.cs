/*
 * WPF code-behind for a user control, with no logic beyond building it.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for DownloadView.xaml
    /// </summary>
    public partial class DownloadView : UserControl
    {
        public DownloadView()
        {
            // Loads the paired XAML markup; named elements stay null until then.
            InitializeComponent();
        }
    }
}
