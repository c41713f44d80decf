/*
 * Backs the account-finding page with two bound text fields and two commands: Find checks that
 * both fields are filled and then shows the result of ApiHelper.FindAccount in a message box, and
 * Cancel goes back to page 0. MainWindowViewModel calls Init whenever this page is selected, so
 * input from an earlier visit is cleared first.
 */
using Naver_AD_Click.Helper;
using System.Windows.Input;

namespace Naver_AD_Click.ViewModel
{
    public class FindAccountViewModel : ObservableObject, IPageViewModel
    {
        /*
         계정 찾기: 가입할 때 적은 이름과 이메일로 아이디를 찾는다
         */
        private MainWindowViewModel _mainWindowViewModel;
        private ICommand _FindCommand;
        private ICommand _CancelCommand;
        public string Name { get { return "FindAccountViewModel"; } }
        string _userName = "";
        string _userEmail = "";
        public FindAccountViewModel(MainWindowViewModel mainWindowViewModel)
        {
            _mainWindowViewModel = mainWindowViewModel;
        }
        public string userName { get { return _userName; } set { _userName = value; OnPropertyChanged("userName"); } }
        public string userEmail { get { return _userEmail; } set { _userEmail = value; OnPropertyChanged("userEmail"); } }
        public ICommand FindCommand
        {
            get
            {
                if (_FindCommand == null)
                {
                    // The command is made on first read and then reused, so every binding gets the
                    // same instance.
                    _FindCommand = new RelayCommand(param => FindAccount());
                }
                return _FindCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Page 0 is set through MainWindowViewModel's VisibleIDX setter, which also
                    // logs the user out if someone is logged in.
                    _CancelCommand = new RelayCommand(param => _mainWindowViewModel.VisibleIDX = 0);
                }
                return _CancelCommand;
            }
        }
        public void Init()
        {
            userName = userEmail = string.Empty;
        }
        public void FindAccount()
        {
            // The name is checked first, so a missing email is only reported once a name has been
            // given.
            if (string.IsNullOrEmpty(userName))
            {
                Module_Main.ShowMessageBox("", "이름을 입력해주세요.");
                return;
            }
            else if (string.IsNullOrEmpty(userEmail))
            {
                Module_Main.ShowMessageBox("", "이메일을 입력해주세요.");
                return;
            }
            // The answer from ApiHelper.FindAccount goes straight into the message box, and this
            // method does not inspect it.
            Module_Main.ShowMessageBox("", ApiHelper.FindAccount(userName, userEmail));
        }
    }
}
