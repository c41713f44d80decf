/*
 * Builds one instance of each page view model in the constructor, passing this window model to
 * most of them, and chooses the visible page by the integer VisibleIDX. Setting VisibleIDX first
 * runs that page's side effects: logout on 0, the member code hand-off on 1, and resets on 3, 4,
 * 9, 10 and 11. It then stores the index, sets MenuVisible from the login flag and raises the
 * change. ChangePageCommand lets XAML switch pages by passing the index as text, and HideGrid
 * shows no page without running any of these side effects.
 */
using System.Windows.Input;

namespace Naver_AD_Click.ViewModel
{
    /// <summary>
    /// 메인 윈도우 뷰모델. 페이지 뷰모델을 한 번씩 만들고 VisibleIDX로 한 페이지만 보인다.
    /// 0 로그인, 1 쇼핑사업자 추출, 2 신규 쇼핑사업자 추출, 3 마이페이지, 4 공지사항,
    /// 8 로딩, 9 계정 찾기, 10 결제, 11 회원가입, 12 가입 완료.
    /// </summary>
    public class MainWindowViewModel : ObservableObject
    {
        public LoginViewModel LoginViewModel { get; }
        public SignUpViewModel SignUpViewModel { get; }
        public SignOKViewModel SignOKViewModel { get; }
        public FindAccountViewModel FindAccountViewModel { get; }
        public MypageViewModel MypageViewMode { get; }
        public NoticePageViewModel NoticePageViewModel { get; }
        public PaymentViewModel PaymentViewModel { get; }
        public LoadingViewModel LoadingViewModel { get; }
        public ShoppingoperatorextractionViewModel ShoppingoperatorextractionViewModel { get; }
        public ExtractingNewShoppingOperatorsViewModel ExtractingNewShoppingOperatorsViewModel { get; }

        public MainWindowViewModel()
        {
            LoginViewModel = new LoginViewModel(this);
            SignUpViewModel = new SignUpViewModel(this);
            SignOKViewModel = new SignOKViewModel(this);
            FindAccountViewModel = new FindAccountViewModel(this);
            MypageViewMode = new MypageViewModel(this);
            NoticePageViewModel = new NoticePageViewModel(this);
            PaymentViewModel = new PaymentViewModel(this);
            // LoadingViewModel is the only page model that is built without a reference to this
            // window model.
            LoadingViewModel = new LoadingViewModel();
            ShoppingoperatorextractionViewModel = new ShoppingoperatorextractionViewModel(this);
            ExtractingNewShoppingOperatorsViewModel = new ExtractingNewShoppingOperatorsViewModel(this);
        }

        string _UserID = string.Empty;
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; OnPropertyChanged("UserID"); }
        }

        string _DDay = "D-0";
        public string DDay
        {
            get { return _DDay; }
            set { _DDay = value; OnPropertyChanged("DDay"); }
        }

        string _MenuVisible = "Collapsed";
        public string MenuVisible
        {
            get { return _MenuVisible; }
            set { _MenuVisible = value; OnPropertyChanged("MenuVisible"); }
        }

        /// <summary>
        /// 모든 페이지를 숨긴다. VisibleIDX가 어느 페이지와도 맞지 않게 된다.
        /// </summary>
        public void HideGrid()
        {
            // Writing the field directly skips the setter, so no logout, reset or MenuVisible
            // update happens here.
            _VisibleIDX = -1;
            OnPropertyChanged("VisibleIDX");
        }

        int _VisibleIDX = -1;
        public int VisibleIDX
        {
            get { return _VisibleIDX; }
            set
            {
                // Returning to the login page while logged in ends the session: both extraction
                // models log out and the flag is cleared, so MenuVisible below becomes Collapsed.
                if (value == 0 && Module_Main.IsLogin)
                {
                    ShoppingoperatorextractionViewModel.LogOut();
                    ExtractingNewShoppingOperatorsViewModel.LogOut();
                    Module_Main.IsLogin = false;
                }
                if (value == 1 && Module_Main.IsLogin)
                {
                    // The member code is passed to the extraction models only when page 1 is
                    // entered while logged in.
                    ShoppingoperatorextractionViewModel.Memcode = LoginMember.Memcode;
                    ExtractingNewShoppingOperatorsViewModel.Memcode = LoginMember.Memcode;
                }

                if (value == 3) MypageViewMode.Intialize();
                if (value == 4) NoticePageViewModel.Init();
                if (value == 9) FindAccountViewModel.Init();
                if (value == 10) PaymentViewModel.Init();
                if (value == 11) SignUpViewModel.Init();

                _VisibleIDX = value;
                // MenuVisible is worked out after the steps above, so a logout made in the same
                // call hides the menu straight away.
                MenuVisible = Module_Main.IsLogin ? "Visible" : "Collapsed";
                OnPropertyChanged("VisibleIDX");
            }
        }

        ICommand _ChangePageCommand;
        public ICommand ChangePageCommand
        {
            get
            {
                if (_ChangePageCommand == null)
                {
                    // The parameter goes through ToString and int.Parse. A parameter of "4"
                    // selects index 4 and runs NoticePageViewModel.Init, while a null or
                    // non-numeric parameter throws and leaves the page unchanged.
                    _ChangePageCommand = new RelayCommand(param => VisibleIDX = int.Parse(param.ToString()));
                }
                return _ChangePageCommand;
            }
        }
    }
}
