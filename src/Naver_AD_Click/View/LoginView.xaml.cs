/*
 * Loads the login view and copies each PasswordBox change into the view model's PW, so DataContext
 * must be a LoginViewModel or the handler throws.
 */
using System.Windows;
using System.Windows.Controls;
using Naver_AD_Click.ViewModel;

namespace Naver_AD_Click.View
{
    public partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();
        }

        //PasswordBox는 바인딩되지 않아 입력값을 뷰모델에 넘긴다
        private void PasswordInput_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginViewModel)DataContext).PW = PasswordInput.Password;
        }
    }
}
