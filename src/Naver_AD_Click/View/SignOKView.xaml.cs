/*
 * Code-behind whose only work is loading this control's XAML layout.
 */
using System.Windows.Controls;

namespace Naver_AD_Click.View
{
    public partial class SignOKView : UserControl
    {
        public SignOKView()
        {
            InitializeComponent();
        }
    }
}
