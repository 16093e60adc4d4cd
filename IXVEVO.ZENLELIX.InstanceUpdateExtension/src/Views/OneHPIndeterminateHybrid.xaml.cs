/*
 * Code-behind for another WPF user control that is defined wholly by its XAML and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for OneHPIndeterminateHybrid.xaml
    /// </summary>
    public partial class OneHPIndeterminateHybrid : UserControl
    {
        public OneHPIndeterminateHybrid()
        {
            // Builds the control's element tree from its markup.
            InitializeComponent();
        }
    }
}
