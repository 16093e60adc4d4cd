/*
 * Code-behind for an indeterminate progress user control; it only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace IXVEVO.ZENLELIX.Shell.Controls {
    /// <summary>
    /// Interaction logic for OneHPIndeterminate.xaml
    /// </summary>
    public partial class OneHPIndeterminate : UserControl {

        #region CTOR
        public OneHPIndeterminate() {
            this.InitializeComponent();
        }
        #endregion
    }
}
