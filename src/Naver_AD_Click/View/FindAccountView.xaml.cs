/*
 * Code-behind of the account finding view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class FindAccountView : UserControl
    {
        public FindAccountView()
        {
            InitializeComponent();
        }
    }
}
