/*
 * Code-behind of the notice view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class NoticeView : UserControl
    {
        public NoticeView()
        {
            InitializeComponent();
        }
    }
}
