/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.ZENLELIX.InstanceUpdateExtension.Views
{
    /// <summary>
    /// Interaction logic for OneHPIndeterminate.xaml
    /// </summary>
    public partial class OneHPIndeterminate : UserControl
    {
        public OneHPIndeterminate()
        {
            // Loads the XAML; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
