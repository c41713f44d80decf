using System.Windows;
using System.Windows.Controls;
using Naver_AD_Click.ViewModel;

namespace Naver_AD_Click.View
{
    public partial class SignUpView : UserControl
    {
        public SignUpView()
        {
            InitializeComponent();
        }

        //PasswordBox는 바인딩되지 않아 입력값을 뷰모델에 넘긴다
        private void PasswordInput_PasswordChanged(object sender, RoutedEventArgs e)
        {
            SignUpViewModel viewModel = (SignUpViewModel)DataContext;
            viewModel.userPwd = PasswordInput.Password;
            viewModel.userPwdConfirm = PasswordConfirmInput.Password;
        }

        //페이지가 다시 보일 때 뷰모델의 Init이 지운 비밀번호를 화면에서도 지운다
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            PasswordInput.Clear();
            PasswordConfirmInput.Clear();
        }
    }
}
