/*
 * Shows the sign-up completion page: init stores the name to display, and GotoMainCommand sends
 * the main window back to page index 0 through the shared MainWindowViewModel.
 */
using Naver_AD_Click.Helper;
using Naver_AD_Click.Model;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Input;

namespace Naver_AD_Click.ViewModel
{
    public class SignOKViewModel : ObservableObject, IPageViewModel
    {
        /*
         가입 완료
         */
        private MainWindowViewModel _mainWindowViewModel;
        private ICommand _GotoMainCommand;
        public string Name { get { return "SignUpOkViewModel"; } }
        public string userId { get { return _userId; } set { _userId = value; OnPropertyChanged("userId"); } }
        string _userId = string.Empty;
        public SignOKViewModel(MainWindowViewModel mainWindowViewModel)
        {
            _mainWindowViewModel = mainWindowViewModel;
        }
        public void init(string signUpUserId)
        {
            // Adds the honorific suffix 님; SignUpViewModel passes the user's name here despite the
            // userId property name.
            userId = $"{signUpUserId}님";
        }
        public ICommand GotoMainCommand
        {
            get
            {
                if (_GotoMainCommand == null)
                {
                    // Built once on first read and then reused; the command parameter is ignored.
                    _GotoMainCommand = new RelayCommand(param => GotoLogin());

                }
                return _GotoMainCommand;
            }
        }
        public void GotoLogin()
        {
            _mainWindowViewModel.VisibleIDX = 0;
        }
    }
}
