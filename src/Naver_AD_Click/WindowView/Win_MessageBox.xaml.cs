/*
 * Code-behind of a message window: it loads its XAML, and the OK button closes the window.
 */
using System.Windows;

namespace Naver_AD_Click.WindowView
{
    public partial class Win_MessageBox : Window
    {
        public Win_MessageBox()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
