/*
 * Runs the renewal payment page. Init loads the bank account details, the first-use flag and the
 * unit price from Module_Main. Choosing a period runs MonthChangeCommand, which recomputes the
 * total price and the new expiry date. DepositCommand and CardCommand set the Pay mode to "1" or
 * "0". StartPay then opens Win_ZeroPayView for mode "0", or calls ApiHelper.BankPay for mode "1"
 * once a depositor name is entered. Period values carry a "개월" suffix and prices may carry
 * thousands separators, so both are stripped before parsing.
 */
using Naver_AD_Click.Helper;
using Naver_AD_Click.Model;
using Naver_AD_Click.WindowView;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace Naver_AD_Click.ViewModel
{
    public class PaymentViewModel : ObservableObject, IPageViewModel
    {
        public string Name
        {
            get { return "PaymentViewModel"; }
        }

        public MainWindowViewModel mainWindowModel { get; set; } = null;


        /// <summary>
        /// Each entry is a month count followed by "개월". Code elsewhere removes that suffix and
        /// expects the remainder to be an integer.
        /// </summary>
        ObservableCollection<string> _PeriodList = new ObservableCollection<string>() { "1개월","3개월", "6개월", "12개월" };

        public PaymentViewModel(MainWindowViewModel mainWindowModel)
        {
            this.mainWindowModel = mainWindowModel;
        }

        ICommand _DepositCommand;
        public ICommand DepositCommand
        {
            get
            {
                if (_DepositCommand == null)
                {
                    // "1" selects the bank transfer path in StartPay. It is also the default set
                    // by Init.
                    _DepositCommand = new RelayCommand(param => this.Pay = "1");
                }
                return _DepositCommand;
            }
        }

        ICommand _CardCommand;
        public ICommand CardCommand
        {
            get
            {
                if (_CardCommand == null)
                {
                    // "0" selects the Win_ZeroPayView path in StartPay.
                    _CardCommand = new RelayCommand(param => this.Pay = "0");
                }
                return _CardCommand;
            }
        }

        ICommand _PayCommand;
        public ICommand PayCommand
        {
            get
            {
                if (_PayCommand == null)
                {
                    _PayCommand = new RelayCommand(param => this.StartPay());
                }
                return _PayCommand;
            }
        }

        ICommand _MonthChangeCommand;
        public ICommand MonthChangeCommand
        {
            get
            {
                if (_MonthChangeCommand == null)
                {
                    _MonthChangeCommand = new RelayCommand(param =>
                    {
                        // Price is months × unit price, formatted with thousands separators.
                        // Example: "3개월" with Product_Price "10000" gives 30000, shown as
                        // "30,000".
                        Price = (int.Parse(Period.Replace("개월", string.Empty)) * int.Parse(Module_Main.Product_Price)).ToString("#,###");

                        // When the current period has already ended, the new expiry counts from
                        // today. Otherwise it extends the existing EndDateTime. A month counts as
                        // 30 days, so "3개월" adds 90 days.
                        if (!(DateTime.Compare(DateTime.Now, DateTime.Parse(Module_Main.EndDateTime)) < 0))
                        {
                            Date = DateTime.Now.AddDays(30 * int.Parse(Period.Replace("개월", string.Empty))).ToString("yyyy-MM-dd");
                        }
                        else
                        {
                            Date = DateTime.Parse(Module_Main.EndDateTime).AddDays(30 * int.Parse(Period.Replace("개월", string.Empty))).ToString("yyyy-MM-dd");
                        }
                    });
                }
                return _MonthChangeCommand;
            }
        }

        public ObservableCollection<string> PeriodList
        {
            get { return _PeriodList; }
            set
            {
                _PeriodList = value;
                OnPropertyChanged("PeriodList");
            }
        }

        string _Pay = "1";
        public string Pay
        {
            get
            {
                return _Pay;
            }
            set { _Pay = value; RaisePropertyChanged("Pay"); }
        }

        string _BuyName = "";
        public string BuyName
        {
            get
            {
                return _BuyName;
            }
            set { _BuyName = value; RaisePropertyChanged("BuyName"); }
        }

        string _Period = "1개월";
        public string Period
        {
            get { return _Period; }
            set { _Period = value; RaisePropertyChanged("Period"); }
        }

        string _Date = DateTime.Now.ToString("yyyy-MM-dd");
        public string Date
        {
            get
            { return _Date; }
            set { _Date = value; RaisePropertyChanged("Date"); }
        }

        string _BankHolder = "";
        public string BankHolder
        {
            get
            { return _BankHolder; }
            set { _BankHolder = value; RaisePropertyChanged("BankHolder"); }
        }

        string _BankInfo = "";
        public string BankInfo
        {
            get
            { return _BankInfo; }
            set { _BankInfo = value; RaisePropertyChanged("BankInfo"); }
        }


        string _IsFirst = "";
        public string IsFirst
        {
            get
            { return _IsFirst; }
            set { _IsFirst = value; RaisePropertyChanged("IsFirst"); }
        }

        /// <summary>
        /// Starts as Module_Main's raw unit price, without separators. Init resets it the same way.
        /// </summary>
        string _Price = Module_Main.Product_Price;
        public string Price
        {
            get { return _Price; }
            set { _Price = value; RaisePropertyChanged("Price"); }
        }

        public void Init()
        {
            this.BankHolder = Module_Main.bankInformation.account_holder;
            this.BankInfo = Module_Main.bankInformation.bank_name + " " + Module_Main.bankInformation.account_number;
            this.BuyName = "";
            // For a first-time user, Period is set to "-1", which is not one of the PeriodList
            // entries.
            this.IsFirst = Module_Main.IsFirst ? "1" : "0";
            if (IsFirst == "1")
                Period = "-1";

            // Every Init returns the page to bank transfer mode and the unformatted unit price.
            Pay = "1";
            Price = Module_Main.Product_Price;
        }

        private void StartPay()
        {
            if (Pay == "0")
            {
                // First-time users get Win_ZeroPayView with no arguments, so Period and Price are
                // not parsed on this path.
                if (IsFirst == "1")
                {
                    Win_ZeroPayView win_ZeroPayView = new Win_ZeroPayView();
                    win_ZeroPayView.Owner = Module_Main._MainWindow;
                    win_ZeroPayView.ShowDialog();
                }
                else
                {
                    // Months and price are parsed after removing "개월" and the commas added by
                    // MonthChangeCommand, so both formatted and raw prices work here.
                    Win_ZeroPayView win_ZeroPayView = new Win_ZeroPayView(int.Parse(Period.Replace("개월", string.Empty)), int.Parse(Price.Replace(",", string.Empty)));
                    win_ZeroPayView.Owner = Module_Main._MainWindow;
                    win_ZeroPayView.ShowDialog();
                }
            }
            else
            {
                // Bank transfer needs a depositor name. If it is empty, only a message is shown
                // and BankPay is not called.
                if (string.IsNullOrEmpty(BuyName))
                {
                    Module_Main.ShowMessageBox("", "입금자명을 입력해주세요.");
                }
                else
                    ApiHelper.BankPay(int.Parse(Period.Replace("개월", string.Empty)), int.Parse(Price.Replace(",", string.Empty)));
            }

        }
    }


}
