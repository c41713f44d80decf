/*
 * Code-behind whose only work is loading this user control's XAML.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class PaymentView : UserControl
    {
        public PaymentView()
        {
            InitializeComponent();
        }
    }
}
