/*
 * 카드 결제 창. 결제할 기간과 금액을 보인다. 카드 결제는 결제 대행 서비스의 일이라 이 프로그램에서 다시
 * 만들지 않았다: 창은 결제하지 않고 닫힌다 (README의 stand-in 목록 참고).
 */
using System.Windows;

namespace Naver_AD_Click.WindowView
{
    public partial class Win_ZeroPayView : Window
    {
        //첫 구매: 1개월, 월 이용료
        public Win_ZeroPayView()
        {
            InitializeComponent();
            Text_Period.Text = "1개월";
            Text_Price.Text = Module_Main.Product_Price + "원";
        }

        public Win_ZeroPayView(int months, int price)
        {
            InitializeComponent();
            Text_Period.Text = months + "개월";
            Text_Price.Text = price.ToString("#,###") + "원";
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
