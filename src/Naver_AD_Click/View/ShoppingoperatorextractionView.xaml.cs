/*
 * Code-behind that only loads the XAML layout of this user control.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class ShoppingoperatorextractionView : UserControl
    {
        public ShoppingoperatorextractionView()
        {
            InitializeComponent();
        }
    }
}
