/*
 * Code-behind of a yes/no window: each button passes "Yes" or "No" to Module_Main.YesNo and then
 * closes the window, so the choice is reported before it closes.
 */
using System.Windows;

namespace Naver_AD_Click.WindowView
{
    public partial class Win_MessageBoxYesNo : Window
    {
        public Win_MessageBoxYesNo()
        {
            InitializeComponent();
        }

        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            Module_Main.YesNo("Yes");
            Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            Module_Main.YesNo("No");
            Close();
        }
    }
}
