/*
 * Code-behind of the loading view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class LoadingView : UserControl
    {
        public LoadingView()
        {
            InitializeComponent();
        }
    }
}
