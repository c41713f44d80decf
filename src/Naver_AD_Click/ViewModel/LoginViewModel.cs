/*
 * Drives the login page: it holds the ID, password and auto-login flag bound to the view, and its
 * commands either start a login or set the shared MainWindowViewModel's VisibleIDX. UserLogin
 * checks that both fields are filled, then runs Login on a background thread. On success Login
 * fills Module_Main.MyInfo, the user name and the D-day text, sets Module_Main.IsLogin and queues
 * the page switch on the main window's dispatcher. Stored credentials trigger an automatic login
 * only when Intialize is called.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Naver_AD_Click.Helper;
using Naver_AD_Click.Model;

namespace Naver_AD_Click.ViewModel
{
    public class LoginViewModel : ObservableObject, IPageViewModel
    {
        MainWindowViewModel mainWindowModel;

        public LoginViewModel(MainWindowViewModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        public bool IsInitialize { get; set; } = false;
        /// <summary>
        /// Mirrors the saved auto-login flag, and logs in at once only when that flag is on and
        /// both the saved ID and password are non-empty; otherwise it leaves the fields as they are
        /// or clears them.
        /// </summary>
        public void Intialize()
        {
            IsAutoLogin = Module_Main.EnvironmentInfo.AutoLogin;
            if (Module_Main.EnvironmentInfo.AutoLogin)
            {
                ID = Module_Main.EnvironmentInfo.LoginID;
                PW = Module_Main.EnvironmentInfo.LoginPassword;
                if (string.IsNullOrEmpty(ID) || string.IsNullOrEmpty(PW)) return;
                UserLogin();
            }
            else
                ID = PW = string.Empty;
        }

        public string Name { get { return "OnlineLoginViewModel"; } }

        ICommand _LoginCommand;
        public ICommand LoginCommand
        {
            get
            {
                if (_LoginCommand == null)
                {
                    _LoginCommand = new RelayCommand(param => UserLogin());
                }
                return _LoginCommand;
            }
        }
        ICommand _FindAccountCommand;
        public ICommand FindAccountCommand
        {
            get
            {
                if (_FindAccountCommand == null)
                {
                    _FindAccountCommand = new RelayCommand(param => mainWindowModel.VisibleIDX = 9);
                }
                return _FindAccountCommand;
            }
        }
        ICommand _SignUPCommand;
        public ICommand SignUPCommand
        {
            get
            {
                if (_SignUPCommand == null)
                {
                    _SignUPCommand = new RelayCommand(param => mainWindowModel.VisibleIDX = 11);
                }
                return _SignUPCommand;
            }
        }

        private string _ID = "";
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }
        private string _PW = "";
        public string PW
        {
            get { return _PW; }
            set
            {
                _PW = value;
                OnPropertyChanged("PW");
            }
        }
        bool _IsAutoLogin;
        public bool IsAutoLogin
        {
            get { return _IsAutoLogin; }
            set
            {
                _IsAutoLogin = value;
                // Writes through to the environment settings, so every change is seen immediately
                // by Intialize and Login.
                Module_Main.EnvironmentInfo.AutoLogin = _IsAutoLogin;
                OnPropertyChanged("IsAutoLogin");
            }
        }
        private bool _IsLoadVisible = true;
        public bool IsLoadVisible
        {
            get { return _IsLoadVisible; }
            set
            {
                _IsLoadVisible = value;
                OnPropertyChanged("IsLoadVisible");
            }
        }
        private string _V { get; set; } = "Hidden";
        public string V
        {
            get { return _V; }
            set
            {
                _V = value;
                OnPropertyChanged("V");
            }
        }

        void UserLogin()
        {
            try
            {
                // Validation runs on the calling thread, so an empty field shows a message and no
                // thread is started.
                if (string.IsNullOrEmpty(ID))
                {
                    Module_Main.ShowMessageBox(null, "아이디를 입력해주세요.");
                    return;
                }
                if (string.IsNullOrEmpty(PW))
                {
                    Module_Main.ShowMessageBox(null, "비밀번호를 입력해주세요.");
                    return;
                }

                // Login blocks on the API calls, so it runs on its own STA background thread,
                // which does not keep the process alive on exit; the thread is kept in
                // Module_Main.LoginThread.
                Module_Main.LoginThread = new System.Threading.Thread(() => { Login(); });
                Module_Main.LoginThread.ApartmentState = System.Threading.ApartmentState.STA;
                Module_Main.LoginThread.IsBackground = true;
                Module_Main.LoginThread.Start();
            }
            catch { }
        }

        void Login()
        {
            IsLoadVisible = true;

            mainWindowModel.HideGrid();
            mainWindowModel.VisibleIDX = 8;

            // Copies the flag to the settings again before the login; the success branch reads it
            // back when deciding whether to save the credentials.
            Module_Main.EnvironmentInfo.AutoLogin = IsAutoLogin;

            bool loggedIn = ApiHelper.UserLogin(ID, PW);
            if (loggedIn)
            {
                var myInfo = ApiHelper.LoginCHK(ID, PW);
                // A null LoginCHK result skips the MyInfo and D-day updates, but the login still
                // counts as successful below.
                if (myInfo != null)
                {
                    Module_Main.MyInfo = myInfo.resultData as MyInfo;
                    mainWindowModel.UserID = ID;
                    mainWindowModel.MypageViewMode.UserName = ID;

                    if (!string.IsNullOrEmpty(Module_Main.EndDateTime))
                    {
                        var enddate = System.DateTime.Parse(Module_Main.EndDateTime);
                        // Formatting and then reparsing today's date drops the time of day, so the
                        // difference is counted from midnight.
                        var nowdate = System.DateTime.Parse(System.DateTime.Now.ToString("yyyy-MM-dd"));

                        // For an end date ten days ahead, TotalDays is 10 and the text becomes
                        // D-10; 2.5 rounds to D-3 under the #,### format, and 1500 becomes
                        // D-1,500; zero or a past date gives D-0.
                        var DayCount = (enddate - nowdate).TotalDays;
                        if (DayCount > 0)
                        {
                            mainWindowModel.DDay = "D-" + DayCount.ToString("#,###");
                            mainWindowModel.MypageViewMode.DDay = "D-" + DayCount.ToString("#,###");
                        }
                        else
                        {
                            mainWindowModel.DDay = "D-0";
                            mainWindowModel.MypageViewMode.DDay = "D-0";
                        }
                    }
                    else
                    {
                        mainWindowModel.DDay = "D-0";
                        mainWindowModel.MypageViewMode.DDay = "D-0";
                    }

                }

                // Credentials are stored only when auto-login is on, which lets Intialize log in
                // without input the next time.
                if (Module_Main.EnvironmentInfo.AutoLogin)
                {
                    Module_Main.EnvironmentInfo.LoginID = ID;
                    Module_Main.EnvironmentInfo.LoginPassword = PW;
                }

                Module_Main.IsLogin = true;

                // Queued on the main window's dispatcher so the page switch runs on the UI thread.
                Module_Main._MainWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    mainWindowModel.HideGrid();
                    mainWindowModel.VisibleIDX = 1;
                }));

                // PayCheck runs on a further background thread, so Login can finish and clear the
                // loading flag without waiting for it.
                System.Threading.Thread t = new System.Threading.Thread(() => { ApiHelper.PayCheck(); });
                t.IsBackground = true;
                t.Start();
            }
            else
            {
                Module_Main._MainWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    mainWindowModel.HideGrid();
                    mainWindowModel.VisibleIDX = 0;
                    Module_Main.ShowMessageBox("", "로그인 정보를 확인해주세요.");
                }));
            }


            IsLoadVisible = false;
        }
    }
}
