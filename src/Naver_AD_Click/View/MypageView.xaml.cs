/*
 * Code-behind of the my page view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class MypageView : UserControl
    {
        public MypageView()
        {
            InitializeComponent();
        }
    }
}
