/*
 * Backs the sign-up form: bound string properties hold the entries, and cached commands run the id
 * and email duplicate checks, send and confirm a phone code, submit, or cancel. Each check stores
 * what passed in private fields (TempId, TempEamil, OTP, IsCert), and CHKALL compares these with
 * the current entries, so the checks must run, with no edits afterwards, before SignUp calls
 * ApiHelper.ConfirmJoin. A successful join hands the name to the completion view model and sets
 * VisibleIDX to 12, while a confirmed cancel sets it to 0. Init resets every entry and flag.
 */
using Naver_AD_Click.Helper;
using Newtonsoft.Json;
using Naver_AD_Click.Model;
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace Naver_AD_Click.ViewModel
{
    public class SignUpViewModel : ObservableObject, IPageViewModel
    {
        /*
         회원가입 
         */
        public MainWindowViewModel _mainWindowViewModel;
        private ICommand _CancelCommand;
        private ICommand _SignOkCommand;
        private ICommand _IdAlreadyCheckCommand;
        private ICommand _EmailAlreadyCheckCommand;
        private ICommand _CheckPhoneCommand;
        private ICommand _CheckPhoneConfirmCommand;
        public string Name { get { return "SignUpViewModel"; } }
        string _userId = "";
        string _userPwd = "";
        string _userPwdConfirm = "";
        string _userName = "";
        string _userEmail = "";
        string _userPhoneNum = "";
        string _userPhoneNumConfirm = "";
        /// <summary>
        /// Id that last passed the duplicate check; it starts null, becomes empty on a failed
        /// check, and CHKALL rejects any userId that differs from it.
        /// </summary>
        string TempId;
        bool IsChkId = false;
        /// <summary>
        /// Set only by ChkPhone on a matching code; the userPhoneNum setter and Init clear it.
        /// </summary>
        bool IsCert = false;
        /// <summary>
        /// Email that last passed the duplicate check, compared with userEmail in CHKALL the same
        /// way as TempId.
        /// </summary>
        string TempEamil = string.Empty;
        /// <summary>
        /// Code returned by ApiHelper.CertPhone; ChkPhone compares the typed code against it
        /// locally.
        /// </summary>
        string OTP = string.Empty;
        public SignUpViewModel(MainWindowViewModel mainWindowViewModel)
        {
            _mainWindowViewModel = mainWindowViewModel;
        }
        public string userId { get { return _userId; } set { _userId = value; OnPropertyChanged("userId"); } }
        public string userPwd { get { return _userPwd; } set { _userPwd = value; OnPropertyChanged("userPwd"); } }
        public string userPwdConfirm { get { return _userPwdConfirm; } set { _userPwdConfirm = value; OnPropertyChanged("userPwdConfirm"); } }
        public string userName { get { return _userName; } set { _userName = value; OnPropertyChanged("userName"); } }
        public string userEmail { get { return _userEmail; } set { _userEmail = value; OnPropertyChanged("userEmail"); } }
        /// <summary>
        /// A different number discards the sent code and any certification, so certification always
        /// belongs to the current number; assigning the same value keeps both.
        /// </summary>
        public string userPhoneNum { get { return _userPhoneNum; } set { if (_userPhoneNum != value) { IsCert = false; OTP = string.Empty; } _userPhoneNum = value; OnPropertyChanged("userPhoneNum"); } }
        public string userPhoneNumConfirm { get { return _userPhoneNumConfirm; } set { _userPhoneNumConfirm = value; OnPropertyChanged("userPhoneNumConfirm"); } }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Like the other commands, built on first read and kept in its field; the
                    // command parameter is ignored.
                    _CancelCommand = new RelayCommand(param => SignUpCancel());

                }
                return _CancelCommand;
            }
        }
        public ICommand SignOkCommand
        {
            get
            {
                if (_SignOkCommand == null)
                {
                    _SignOkCommand = new RelayCommand(param => SignUp());

                }
                return _SignOkCommand;
            }
        }
        public ICommand IdAlreadyCheckCommand
        {
            get
            {
                if (_IdAlreadyCheckCommand == null)
                {
                    _IdAlreadyCheckCommand = new RelayCommand(param => ChkId());

                }
                return _IdAlreadyCheckCommand;
            }
        }
        public ICommand EmailAlreadyCheckCommand
        {
            get
            {
                if (_EmailAlreadyCheckCommand == null)
                {
                    _EmailAlreadyCheckCommand = new RelayCommand(param => ChkEmail());

                }
                return _EmailAlreadyCheckCommand;
            }
        }
        public ICommand CheckPhoneCommand
        {
            get
            {
                if (_CheckPhoneCommand == null)
                {
                    _CheckPhoneCommand = new RelayCommand(param => CertPhone());

                }
                return _CheckPhoneCommand;
            }
        }
        public ICommand CheckPhoneConfirmCommand
        {
            get
            {
                if (_CheckPhoneConfirmCommand == null)
                {
                    _CheckPhoneConfirmCommand = new RelayCommand(param => ChkPhone());

                }
                return _CheckPhoneConfirmCommand;
            }
        }
        public void Init()
        {
            // Assigning userPhoneNum through its setter also clears OTP and IsCert when it held a
            // value; the next line clears the flags anyway so a reused page starts uncertified.
            userPhoneNum = userPhoneNumConfirm = TempEamil = userId = userPwd = userPwdConfirm = userEmail = userName = TempId = OTP = string.Empty;
            IsChkId = IsCert = false;
        }
        public void SignUp()
        {
            // CHKALL shows its own message for the first rule that fails, so SignUp simply stops.
            if (!CHKALL()) return;
            var reponse = ApiHelper.ConfirmJoin(userId, userPwd, userPwdConfirm, userName, userPhoneNum, userEmail);
            if (reponse)
            {
                // The completion page receives userName, not userId, before the view switches to
                // index 12; on a false response nothing changes.
                _mainWindowViewModel.SignOKViewModel.init(userName);
                _mainWindowViewModel.VisibleIDX = 12;
            }
        }
        void CertPhone()
        {
            if (string.IsNullOrEmpty(userPhoneNum))
            {
                Module_Main.ShowMessageBox("", "전화번호를 입력해주세요.");
            }
            else
            {
                // Digits only, so 0212345678 (10 digits) or 01012345678 (11) reach the API, while
                // 010-1234-5678 is refused here and a 9-digit number by the length check.
                bool status = Regex.IsMatch(userPhoneNum, "^[0-9]+$");
                if (!status)
                {
                    Module_Main.ShowMessageBox("", "숫자만 입력해주세요.");
                }
                else if (userPhoneNum.Length != 11 && userPhoneNum.Length != 10)
                {
                    Module_Main.ShowMessageBox("", "전화번호를 정확히 입력해주세요.");
                }
                else
                {
                    string response = ApiHelper.CertPhone(userPhoneNum);
                    // An empty response keeps any code sent earlier for the same number.
                    if (!string.IsNullOrEmpty(response))
                    {
                        OTP = response;
                    }
                }
            }
        }
        void ChkPhone()
        {
            if (string.IsNullOrEmpty(OTP))
            {
                Module_Main.ShowMessageBox("", "인증번호 발송 후 다시 시도해주세요.");
            }
            else if (string.IsNullOrEmpty(userPhoneNumConfirm))
            {
                Module_Main.ShowMessageBox("", "인증번호를 입력해주세요.");
            }
            else if (OTP == userPhoneNumConfirm)
            {
                // Exact string comparison with the stored code; a failure leaves OTP in place so
                // the user can retry without sending a new code.
                Module_Main.ShowMessageBox("", "인증완료 되었습니다.");
                IsCert = true;
            }
            else
            {
                Module_Main.ShowMessageBox("", "인증 실패 인증번호를 다시 확인하여 주세요");
            }
        }
        void ChkId()
        {
            if (string.IsNullOrEmpty(userId))
            {
                Module_Main.ShowMessageBox("", "아이디를 입력해주세요.");

            }
            else
            {
                var response = ApiHelper.CheckedID(userId);
                // resultData is compared by its text with "True", so a boolean true or the string
                // True marks the id as available and anything else clears the record.
                if (response.resultData.ToString() == bool.TrueString)
                {
                    TempId = userId;
                    IsChkId = true;
                }
                else
                {
                    TempId = string.Empty;
                    IsChkId = false;
                }
            }
        }
        void ChkEmail()
        {
            if (string.IsNullOrEmpty(userEmail))
            {
                Module_Main.ShowMessageBox("", "이메일을 입력해주세요.");
            }
            else
            {
                var response = ApiHelper.CheckedEmail(userEmail);
                // Same rule as ChkId; a failure empties TempEamil, so CHKALL blocks until a
                // passing check.
                if (response.resultData.ToString() == bool.TrueString)
                {
                    TempEamil = userEmail;
                }
                else
                {
                    TempEamil = string.Empty;
                }
            }
        }
        public bool CHKALL()
        {
            // Rules run in a fixed order and only the first failure is reported: required fields,
            // then id and email still matching their checks, then password confirmation, email
            // format, and finally phone certification.
            if (string.IsNullOrEmpty(userId))
            {
                Module_Main.ShowMessageBox("", "아이디를 입력해주세요.");
                return false;
            }
            else if (string.IsNullOrEmpty(userEmail))
            {
                Module_Main.ShowMessageBox("", "이메일을 입력해주세요.");
                return false;
            }
            else if (string.IsNullOrEmpty(userPwd))
            {
                Module_Main.ShowMessageBox("", "비밀번호를 입력해주세요.");
                return false;
            }
            else if (string.IsNullOrEmpty(userName))
            {
                Module_Main.ShowMessageBox("", "이름을 입력해주세요.");
                return false;
            }
            else if (string.IsNullOrEmpty(userPhoneNum))
            {
                Module_Main.ShowMessageBox("", "전화번호를 입력해주세요.");
                return false;
            }
            else if (TempId != userId)
            {
                // Catches both a never-run check (TempId null or empty while userId is not) and an
                // id edited after a passing check.
                Module_Main.ShowMessageBox("", "아이디 중복확인 후 다시시도 해주세요.");
                return false;
            }
            else if (TempEamil != userEmail)
            {
                Module_Main.ShowMessageBox("", "이메일 중복확인 후 다시시도 해주세요.");
                return false;
            }
            else if (userPwd != userPwdConfirm)
            {
                Module_Main.ShowMessageBox("", "비밀번호가 일치하지 않습니다.");
                return false;
            }
            Regex EmailCheck = new Regex("^[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[a-zA-Z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?\\.)+[a-zA-Z0-9](?:[a-zA-Z0-9-]*[a-zA-Z0-9])?$");
            Match m = EmailCheck.Match(userEmail);
            var emailParts = userEmail.Split('@');
            if (!m.Success || emailParts.Length > 2)
            {
                Module_Main.ShowMessageBox("", "이메일 형식으로 입력해 주세요.");
                return false;
            }
            else if (IsCert == false)
            {
                Module_Main.ShowMessageBox("", "인증 후 사용부탁드립니다.");
                return false;
            }
            return true;
        }
        public void SignUpCancel()
        {
            // The answer is read from Module_Main.IsYesNo after the dialog; on yes only the page
            // index changes, and the entries are not cleared here.
            Module_Main.ShowMessageBoxYesNo("", "작성한 등록정보는 모두 삭제됩니다. 계속 진행하시겠습니까?");
            if (Module_Main.IsYesNo == true)
            {
                _mainWindowViewModel.VisibleIDX = 0;
            }
        }
    }
}
