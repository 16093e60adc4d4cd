/*
 * WPF code-behind for a failure overlay control that only builds itself from XAML.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for FailureOverlayView.xaml
    /// </summary>
    public partial class FailureOverlayView : UserControl
    {
        public FailureOverlayView()
        {
            // Creates the elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
