/*
 * Finds newly registered online shops for a list of keywords and a registration date, pages
 * through the results and charts or saves them. SearchStart checks the input, builds the pager
 * buttons and starts GetNewDataFunc on a background thread kept in Module_Main.thr_Work. That
 * thread posts one form request per keyword and per result page and turns each JSON row into a
 * Shopinginfo. Through the main window's dispatcher it adds each row to ShopingList, to TempStore
 * and to 50-row page collections in AllExtractinfo. ChagePage points the bound stores collection
 * at one of those pages and keeps PageList as arrow buttons around at most five number buttons.
 * ChartOpenClose tallies categories and address prefixes into bar charts, and ExcelCommand sends
 * TempStore as JSON through Util.PayWeb.Send and then writes it to a CSV file on the desktop.
 */
using Hardcodet.Wpf.TaskbarNotification;
using HtmlAgilityPack;
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Naver_AD_Click.Model;
using Naver_AD_Click.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Naver_AD_Click.ViewModel
{
    public class ExtractingNewShoppingOperatorsViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// Passed as the third argument to Util.PayWeb.Send whenever ExcelCommand saves.
        /// </summary>
        public string Memcode;
        private MainWindowViewModel _mainWindowModel;
        private string _NameWidth;
        private string _AddressWidth;
        private string _TelNoWidth;
        private Shopinginfo _AutoScrool;
        private string _EmailWidth;
        private string _CategoryWidth;
        private string _RegWidth;
        private ObservableCollection<Page> _PageList;
        private ObservableCollection<Shopinginfo> _stores;
        private Shopinginfo _Sstore;
        private ObservableCollection<Shopinginfo> _ShopingList;
        private ObservableCollection<SearchKeyWord> _KeyWordList;
        private ICommand _SearchKeyWordCommand;
        private ICommand _SelectedItemDelCommand;
        private ICommand _SearchButtonClickCommand;
        private ICommand _SearchStopButtonClickCommand;
        private ICommand _ChangeCommand;
        private ICommand _ResetButtonCommand;
        private ICommand _ExcelSaveCommand;
        private bool _IsCheckedAllTargetkeyword;
        private string _SearchWord;
        private string _LabelTotalArea;
        private int _TotalCount;
        private string _StateColor;
        private string _SearchStateText;
        private string _SearchCount;
        private string _TotalSearchCount;
        private string _SDate;
        private string _EDate;
        private string _DelayTime;
        private string _KeyWordStateColor;
        private string _ChartColumnWidth;
        private SeriesCollection _SeriesCollection;
        private SeriesCollection _SeriesCollection2;
        private bool _ChartCheckd;
        private ICommand _ChartMapCommand;
        public Shopinginfo Shopinginfo;

        public string Name => "ExtractingNewShoppingOperatorsViewModel";
        public string NameWidth { get { return _NameWidth; } set { _NameWidth = value; OnPropertyChanged("NameWidth"); } }
        public string AddressWidth { get { return _AddressWidth; } set { _AddressWidth = value; OnPropertyChanged("AddressWidth"); } }
        public string TelNoWidth { get { return _TelNoWidth; } set { _TelNoWidth = value; OnPropertyChanged("TelNoWidth"); } }
        public Shopinginfo AutoScrool { get { return _AutoScrool; } set { _AutoScrool = value; OnPropertyChanged("AutoScrool"); } }

        public string EmailWidth { get { return _EmailWidth; } set { _EmailWidth = value; OnPropertyChanged("EmailWidth"); } }

        public string CategoryWidth { get { return _CategoryWidth; } set { _CategoryWidth = value; OnPropertyChanged("CategoryWidth"); } }
        public string RegWidth { get { return _RegWidth; } set { _RegWidth = value; OnPropertyChanged("RegWidth"); } }

        /// <summary>
        /// Starts with the values ResetCommand restores. Both dates are written to their fields, so
        /// DateSelected shows no message at start.
        /// </summary>
        public ExtractingNewShoppingOperatorsViewModel(MainWindowViewModel mainWindowModel)
        {
            stores = new ObservableCollection<Shopinginfo>();
            KeyWordList = new ObservableCollection<SearchKeyWord>();
            ShopingList = new ObservableCollection<Shopinginfo>();
            PageList = new ObservableCollection<Page>();
            SeriesCollection = new SeriesCollection();
            SeriesCollection2 = new SeriesCollection();
            _mainWindowModel = mainWindowModel;

            SearchStateText = "※추출전";
            LabelTotalArea = string.Empty;
            SearchCount = "0";
            TotalSearchCount = "0";
            StateColor = "#353642";
            KeyWordStateColor = "#FF8C90A6";
            DelayTime = "3";
            ChartColumnWidth = "0";
            _SDate = _EDate = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Splits 53% of the main window's current width among the six grid columns at 11, 22, 15,
        /// 15, 20 and 14 percent, which sum to 97%. For a 1000-pixel window the base is 530, giving
        /// a NameWidth of 58.3 and an AddressWidth of 116.6. Each width is stored as a string.
        /// </summary>
        public void SizeChange()
        {
            double width = Module_Main._MainWindow.ActualWidth;
            double baseWidth = (width * 0.53);
            NameWidth = (baseWidth * 0.11).ToString();
            AddressWidth = (baseWidth * 0.22).ToString();
            TelNoWidth = (baseWidth * 0.15).ToString();
            EmailWidth = (baseWidth * 0.15).ToString();
            CategoryWidth = (baseWidth * 0.20).ToString();
            RegWidth = (baseWidth * 0.14).ToString();
        }
        bool _Checked = false;
        public bool Checked { get { return _Checked; } set { _Checked = value; OnPropertyChanged("Checked"); } }

        /// <summary>
        /// LastPage is the highest 1-based page number created during extraction. The ◀◀, ▶▶ and ▶
        /// handlers in ChagePage use it as the upper bound. LastKeyword records the index of the
        /// keyword being fetched. LastArea is only ever reset to zero.
        /// </summary>
        int LastPage = 0;
        int LastKeyword = 0;
        int LastArea = 0;
        /// <summary>
        /// The colour-blinking thread that each run of GetNewDataFunc starts. It ends with the run.
        /// </summary>
        Thread BlinkThread;


        /// <summary>
        /// A running count of the rows placed into pages. The value _cnt / 50 is the zero-based
        /// page index. For example, rows 0 to 49 land on page "1", and the row counted as 50 opens
        /// page "2". ResetCommand and a confirmed restart set it back to 0.
        /// </summary>
        int _cnt = 0;

        public string DongItemSelected { get; set; }
        public string SelectedCity { get; set; }

        public string SelectedProvince { get; set; }

        public string SelectedDong { get; set; }

        public string CityCombo { get; set; }

        /// <summary>
        /// Holds the pager buttons in the order ◀◀, ◀, the number buttons, ▶, ▶▶. Index 2 is
        /// therefore the first number button, Count - 3 is the last one, and inserting at Count - 2
        /// places a button just before ▶.
        /// </summary>
        public ObservableCollection<Page> PageList { get { return _PageList; } set { _PageList = value; OnPropertyChanged("PageList"); } }

        /// <summary>
        /// The collection the result grid shows. It is reassigned to one AllExtractinfo page at a
        /// time, so rows added to that page appear without being copied.
        /// </summary>
        public ObservableCollection<Shopinginfo> stores { get { return _stores; } set { _stores = value; OnPropertyChanged("stores"); } }

        public Shopinginfo Sstore { get { return _Sstore; } set { _Sstore = value; RaisePropertyChanged("Sstore"); } }
        int SP;

        int EP;
        int RCnt = 0;

        double StarC = 0d;

        public Thread CurrentWorker;

        /// <summary>
        /// Holds one collection per page of up to 50 rows, indexed by page number minus one.
        /// ChagePage indexes it with the page labels, and ChartOpenClose flattens all of it.
        /// </summary>
        public List<ObservableCollection<Model.Shopinginfo>> AllExtractinfo = new List<ObservableCollection<Model.Shopinginfo>>();

        /// <summary>
        /// Holds every row fetched in the current run. GetNewDataFunc clears it after the auto-save
        /// that runs when it passes 5000 rows.
        /// </summary>
        public ObservableCollection<Shopinginfo> ShopingList
        {
            get { return _ShopingList; }
            set { _ShopingList = value; OnPropertyChanged("ShopingList"); }
        }
        public ObservableCollection<SearchKeyWord> KeyWordList
        {
            get { return _KeyWordList; }
            set { _KeyWordList = value; OnPropertyChanged("KeyWordList"); }
        }
        /// <summary>
        /// Each command is created on its first read and cached, so every binding gets the same
        /// RelayCommand instance. The other command properties follow the same pattern.
        /// </summary>
        public ICommand SearchKeyWordCommand
        {
            get
            {
                if (_SearchKeyWordCommand == null)
                {
                    _SearchKeyWordCommand = new RelayCommand((param) => this.SearchKeyword());
                }
                return _SearchKeyWordCommand;
            }
        }

        /// <summary>
        /// Holds the most recently parsed response. Every request in GetNewDataFunc overwrites it.
        /// </summary>
        JObject JResult;

        public ICommand SelectedItemDelCommand
        {
            get
            {
                if (_SelectedItemDelCommand == null)
                {
                    _SelectedItemDelCommand = new RelayCommand((param) => this.SelectedItemDel());
                }
                return _SelectedItemDelCommand;
            }
        }
        public ICommand SearchButtonClickCommand
        {
            get
            {
                if (_SearchButtonClickCommand == null)
                {
                    _SearchButtonClickCommand = new RelayCommand((param) => this.SearchStart());
                }
                return _SearchButtonClickCommand;
            }
        }
        public ICommand SearchStopButtonClickCommand
        {
            get
            {
                if (_SearchStopButtonClickCommand == null)
                {
                    _SearchStopButtonClickCommand = new RelayCommand((param) => this.SearchStop());
                }
                return _SearchStopButtonClickCommand;
            }
        }
        public ICommand ChangeCommand
        {
            get
            {
                if (_ChangeCommand == null)
                {
                    _ChangeCommand = new RelayCommand(p => this.ChagePage(p));
                }
                return _ChangeCommand;
            }
        }
        public ICommand ResetButtonCommand
        {
            get
            {
                if (_ResetButtonCommand == null)
                {
                    _ResetButtonCommand = new RelayCommand((param) => this.ResetCommand());
                }
                return _ResetButtonCommand;
            }
        }
        public ICommand ExcelSaveCommand
        {
            get
            {
                if (_ExcelSaveCommand == null)
                {
                    _ExcelSaveCommand = new RelayCommand((param) => this.ExcelCommand());
                }
                return _ExcelSaveCommand;
            }
        }
        /// <summary>
        /// The setter pushes the new value into the Checked flag of every keyword before notifying.
        /// KeyWordList must already be non-null when this is assigned.
        /// </summary>
        public bool IsCheckedAllTargetkeyword
        {
            get
            {
                return _IsCheckedAllTargetkeyword;
            }
            set
            {
                _IsCheckedAllTargetkeyword = value;
                foreach (SearchKeyWord md in KeyWordList)
                {
                    md.Checked = _IsCheckedAllTargetkeyword;
                }
                OnPropertyChanged("IsCheckedAllTargetkeyword");
            }
        }
        public string SearchWord
        {
            get { return _SearchWord; }
            set { _SearchWord = value; OnPropertyChanged("SearchWord"); }
        }
        public string LabelTotalArea
        {
            get { return _LabelTotalArea; }
            set { _LabelTotalArea = value; OnPropertyChanged("LabelTotalArea"); }
        }
        public int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; OnPropertyChanged("TotalCount"); }
        }
        public string StateColor
        {
            get { return _StateColor; }
            set { _StateColor = value; OnPropertyChanged("StateColor"); }
        }
        public string SearchStateText
        {
            get { return _SearchStateText; }
            set { _SearchStateText = value; OnPropertyChanged("SearchStateText"); }
        }
        public string SearchCount
        {
            get { return _SearchCount; }
            set { _SearchCount = value; OnPropertyChanged("SearchCount"); }
        }
        public string TotalSearchCount
        {
            get { return _TotalSearchCount; }
            set { _TotalSearchCount = value; OnPropertyChanged("TotalSearchCount"); }
        }

        /// <summary>
        /// Each setter stores the value first and then runs DateSelected. DateSelected may assign
        /// the same property again, which re-enters this setter before the outer change
        /// notification fires.
        /// </summary>
        public string SDate { get { return _SDate; } set { _SDate = value; DateSelected(SDate, "1"); OnPropertyChanged("SDate"); } }
        public string EDate { get { return _EDate; } set { _EDate = value; DateSelected(EDate, "2"); OnPropertyChanged("EDate"); } }

        /// <summary>
        /// Validates a newly chosen date; DateType "1" means the start date and "2" means the end
        /// date. It keeps the start date no later than the end date and keeps both dates no later
        /// than two days ago. On a violation it shows a message and writes a corrected value back
        /// through the property.
        /// </summary>
        void DateSelected(string Date, string DateType)
        {
            try
            {
                // The limit includes the current time of day. If the time is now 14:00 on the
                // 10th, To is 14:00 on the 8th. The 8th parses as midnight and passes, while the
                // 9th is rejected.
                DateTime To = DateTime.Now.AddDays(-2);

                if (DateType == "1")
                {
                    // A start date after the end date is replaced by the end date. The nested
                    // setter call then passes this check because the two dates are equal.
                    if (DateTime.Parse(Date) > DateTime.Parse(EDate))
                    {
                        Module_Main.ShowMessageBox(null, "시작날짜가 종료날짜보다 이후일 수 없습니다.");
                        SDate = EDate;
                        return;
                    }
                }

                if (DateType == "2")
                {
                    // An end date earlier than the start date is reset to two days ago rather than
                    // to the start date.
                    if (DateTime.Parse(Date) < DateTime.Parse(SDate))
                    {
                        Module_Main.ShowMessageBox(null, "종료날짜가 시작날짜보다 작습니다.");
                        EDate = To.ToString("yyyy-MM-dd");
                        return;
                    }
                }

                // Applies to both dates after the ordering checks. The offending date is clamped
                // to the two-days-ago limit.
                if (DateTime.Parse(Date) > To)
                {
                    Module_Main.ShowMessageBox(null, To.ToString("yyyy-MM-dd") + "일 보다 초과할 수 없습니다.");

                    if (DateType == "1") {
                        SDate = To.ToString("yyyy-MM-dd");
                    }else {
                        EDate = To.ToString("yyyy-MM-dd");
                    }
                   
                }
            }catch
            {
                // A failure to parse either date lands here with a message. That includes text
                // that is not a date and a null value in the other date, which makes
                // DateTime.Parse throw.
                Module_Main.ShowMessageBox(null, "정상적으로 다시 선택해주세요.");
            }
        }

        /// <summary>
        /// Clears the keywords, results, pager and counters and restores the default delay and
        /// dates. It requires that something exists to clear, that no extraction thread is running,
        /// and that the user confirms.
        /// </summary>
        public void ResetCommand()
        {
            if (stores.Count() <= 0 && KeyWordList.Count() <= 0)
            {
                Module_Main.ShowMessageBox("", "초기화할 항목이 없습니다.");
            }
            else
            {
                if (IsCurrentWorkerIdle() == false)
                {
                    Module_Main.ShowMessageBox(null, "추출작업이 진행중입니다.");
                    return;
                }

                // The answer to the yes/no dialog is read back from the shared Module_Main.IsYesNo
                // flag after the dialog returns.
                Module_Main.ShowMessageBoxYesNo("", "정말 초기화 하겠습니까?");
                if(Module_Main.IsYesNo == false)
                {
                    return;
                }

                try
                {
                    SearchStateText = "※추출전";
                    LabelTotalArea = string.Empty;
                    SearchCount = "0";
                    stores.Clear();
                    TotalSearchCount = "0";
                    KeyWordList.Clear();
                    StateColor = "#353642";
                    PageList.Clear();
                    LastKeyword = 0;
                    LastPage = 0;
                    LastArea = 0;
                    DelayTime = "3";

                    // Both dates are set to two days ago, which is the latest date DateSelected
                    // accepts. The end date goes first, so the start date is never after it.
                    DateTime To = DateTime.Now;
                    To = To.AddDays(-2);
                    EDate = To.ToString("yyyy-MM-dd");

                    To = DateTime.Now;
                    To = To.AddDays(-2);
                    SDate = To.ToString("yyyy-MM-dd");

                    // The cleared pager is replaced by an empty collection with no arrow buttons.
                    // SearchStart builds the arrow buttons again on the next run.
                    PageList = new ObservableCollection<Page>();
                    AllExtractinfo = new List<ObservableCollection<Model.Shopinginfo>>();
                    ShopingList = new ObservableCollection<Shopinginfo>();
                    TempStore.Clear();
                    _cnt = 0;

                    ChartCheckd = false;
                    ChartColumnWidth = "0";

                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Returns true when there is no worker thread or the worker has finished, and false while
        /// Module_Main.thr_Work is alive.
        /// </summary>
        public bool IsCurrentWorkerIdle()
        {
            if (Module_Main.thr_Work != null && Module_Main.thr_Work.IsAlive)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stops a running extraction after confirmation and marks the keywords that were mid-fetch
        /// as waiting again. If nothing is running, it does nothing.
        /// </summary>
        public void SearchStop()
        {
            //추출 정지 버튼..
            if (IsCurrentWorkerIdle() == false)
            {
                Module_Main.ShowMessageBoxYesNo("", "작업을 정지 하겠습니까?");
                if (Module_Main.IsYesNo == false)
                {
                    return;
                }

                if (Module_Main.thr_Work != null && Module_Main.thr_Work.IsAlive)
                {
                    // Aborting ends the worker's loops wherever they are. Rows already dispatched
                    // to the collections stay in place.
                    Module_Main.thr_Work.Abort();
                }
                SearchStateText = "※추출정지";
                LabelTotalArea = string.Empty;
                StateColor = "#26c265";

                // Only keywords still in the extracting state go back to the waiting state.
                // Keywords already finished keep their "O" mark.
                for (int i = 0; i < KeyWordList.Count; i++)
                {
                    if (KeyWordList[i].State == "추출중")
                    {
                        KeyWordList[i].State = "대기";
                    }
                }
            }
        }

        /// <summary>
        /// Validates the keyword list and delay, rebuilds the pager skeleton and starts
        /// GetNewDataFunc on a new background thread.
        /// </summary>
        public void SearchStart()
        {
            // 추출 실행 버튼..
            if (Module_Main.IsWorking(1))
            {
                return;
            }

            // When earlier results exist, the user is asked on the UI thread whether to discard
            // them. A no starts nothing. A yes clears the rows, the page counters, the pager, the
            // earlier pages, TempStore and _cnt and aborts any running worker; the checks below
            // then start the one GetNewDataFunc thread.
            if (stores.Count > 0)
            {
                Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    Module_Main.ShowMessageBoxYesNo("", "기존 데이터가 초기화 됩니다.\r 게속 진행 하겠습니까?");
                    if (Module_Main.IsYesNo == true)
                    {
                        stores.Clear();

                        LastKeyword = 0;
                        LastPage = 0;
                        PageList.Clear();
                        AllExtractinfo = new List<ObservableCollection<Model.Shopinginfo>>();
                        TempStore.Clear();
                        _cnt = 0;
                        if (Module_Main.thr_Work != null && Module_Main.thr_Work.IsAlive)
                        {
                            Module_Main.thr_Work.Abort();
                        }
                    }
                }));
                if (Module_Main.IsYesNo == false)
                {
                    return;
                }
            }

            if (string.IsNullOrEmpty(Module_Main.Hello_Id.Trim()))
            {

            }
            // The delay must be present, must parse as an integer and must be at least 1. For
            // example, "1.5" fails the integer check and "0" fails the last check.
            if (KeyWordList.Count == 0)
            {
                Module_Main.ShowMessageBox(null, "키워드를 추가한 후 추출을 시작해주세요.");
            }
            else if (string.IsNullOrEmpty(DelayTime))
            {
                Module_Main.ShowMessageBox("", "딜레이를 설정해주세요.");
            }
            else if (!int.TryParse(DelayTime, out _))
            {
                Module_Main.ShowMessageBox("", "딜레이는 정수만 가능합니다.");
            }
            else if (!(int.Parse(DelayTime) > 0))
            {
                Module_Main.ShowMessageBox("", "딜레이는 1초 이상으로 설정해주세요.");
            }
            else
            {
                // Starts with only the four arrow buttons. GetNewDataFunc inserts the number
                // buttons at Count - 2, which places them between ◀ and ▶.
                PageList = new ObservableCollection<Page>();
                Page pd = new Page();
                pd.Visible1 = "Hidden";
                pd.Visible2 = "Visible";
                pd.Width = "0";
                pd.Width1 = "Auto";
                pd.Height1 = "Auto";
                pd.Path = "/Resources/Ico_fast_arrow_left.png";
                pd.IDX = "◀◀";
                PageList.Add(pd);


                pd = new Page();
                pd.IDX = "◀";
                pd.Visible1 = "Hidden";
                pd.Visible2 = "Visible";
                pd.Width = "0";
                pd.Width1 = "5";
                pd.Height1 = "10";
                pd.Path = "/Resources/pager_left_left.png";
                PageList.Add(pd);

                pd = new Page();
                pd.IDX = "▶";
                pd.Visible1 = "Hidden";
                pd.Visible2 = "Visible";
                pd.Width = "0";
                pd.Width1 = "5";
                pd.Height1 = "10";
                pd.Path = "/Resources/pager_left_lright.png";
                PageList.Add(pd);

                pd = new Page();
                pd.IDX = "▶▶";
                pd.Visible1 = "Hidden";
                pd.Visible2 = "Visible";
                pd.Width = "0";
                pd.Width1 = "Auto";
                pd.Height1 = "Auto";
                pd.Path = "/Resources/Ico_fast_arrow_right.png";
                pd.border = "1,1,1,1";
                PageList.Add(pd);

                ChartColumnWidth = "0";

                // The thread is marked as a background thread, so it does not keep the process
                // alive once the foreground threads end.
                Module_Main.thr_Work = new Thread(() =>
                {
                    GetNewDataFunc();
                });

                Module_Main.thr_Work.IsBackground = true;
                Module_Main.thr_Work.Start();
            }
        }

        public string DelayTime { get { return _DelayTime; } set { _DelayTime = value; OnPropertyChanged("DelayTime"); } }

        public string KeyWordStateColor
        {
            get
            {
                return _KeyWordStateColor;
            }
            set
            {
                _KeyWordStateColor = value;
                OnPropertyChanged("KeyWordStateColor");
            }
        }
        /// <summary>
        /// Runs on the worker thread. For each keyword it asks for the number of result pages,
        /// fetches every page and turns up to 20 JSON rows per page into Shopinginfo objects. All
        /// changes to bound collections are marshalled through the main window's dispatcher.
        /// </summary>
        public void GetNewDataFunc()
        {
            // Creates page "1" and its AllExtractinfo entry only on a first run, after a start,
            // reset or confirmed restart. The check for an existing "1" button keeps a second one
            // from being added. No row has been filed yet, so the empty pages an earlier run that
            // found nothing left behind are dropped first.
            if (_cnt == 0)
            {
                Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    if (!PageList.Any(x => x.IDX == "1"))
                    {
                        Page pd = new Page();
                        pd.BackColor = "#26c265";
                        pd.IDX = ((_cnt / 50) + 1).ToString();

                        AllExtractinfo.Clear();
                        AllExtractinfo.Add(new ObservableCollection<Model.Shopinginfo>());

                        PageList.Insert(PageList.Count - 2, pd);
                    }
                }));
            }

            // These status properties are set from the worker thread without going through the
            // dispatcher.
            StateColor = "#FF26C265";
            SearchStateText = "※추출중";

            Random random = new Random();

            int rowCount = 0;

            // Starts BlinkStateColor, which blinks StateColor while the worker runs.
            BlinkThread = new Thread(BlinkStateColor);
            BlinkThread.IsBackground = true;
            BlinkThread.Start();

            // Keywords are fetched in list order. LastKeyword records the index being fetched.
            for (int j = 0; j < KeyWordList.Count; j++)
            {
                LastKeyword = j;
                string keyword = KeyWordList[j].KeyWord;
                if (keyword == KeyWordList[j].KeyWord)
                {
                    KeyWordList[j].State = "추출중";
                    KeyWordStateColor = "#FF26C265";
                }

                try
                {
                    // One request object serves a keyword and all of its pages. Open must be
                    // called again before the headers are set for each new request.
                    var _HTTPPost = new WinHttp.WinHttpRequest();

                    _HTTPPost.Open("POST", "https://marketingmonster.kr/lib/control.siso", Type.Missing);
                    _HTTPPost.SetRequestHeader("User-Agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");
                    _HTTPPost.SetRequestHeader("Accept", "text/html, application/xhtml+xml, image/jxr, */*");
                    _HTTPPost.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                    _HTTPPost.SetRequestHeader("Accept-Language", "ko-KR");
                    _HTTPPost.SetRequestHeader("Accept-Encoding", "gzip, deflate");

                    // This first request asks for page 1 only to read maxpageno. The keyword goes
                    // into the form body url-encoded, and SDate as stored.
                    _HTTPPost.Send($"dbControl=getMallOrderListCnt&CONNECTCODE=PC&siteUrl=tormenex.net&CLASS=DBPro&keyword={Uri.EscapeDataString(KeyWordList[j].KeyWord)}&pagenum=1&DATAS={SDate}");
                    JResult = JObject.Parse(_HTTPPost.ResponseText);

                    int EP = -1;
                    // A result other than "Y" skips the keyword without changing its state. This
                    // EP is a local variable and hides the field of the same name.
                    if (((string)JResult["result"]).Equals("Y"))
                    {
                        EP = int.Parse((string)JResult["maxpageno"]);
                    }
                    else
                    {
                        continue;
                    }

                    // Page 1 is requested again here, because the rows of the first response are
                    // never read.
                    for (int i = 1; i <= EP; i++)
                    {
                        // Waits the chosen delay, in seconds, before each page.
                        Thread.Sleep(int.Parse(DelayTime) * 1000);
                        _HTTPPost.Open("POST", "https://marketingmonster.kr/lib/control.siso", Type.Missing);
                        _HTTPPost.SetRequestHeader("User-Agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");
                        _HTTPPost.SetRequestHeader("Accept", "text/html, application/xhtml+xml, image/jxr, */*");
                        _HTTPPost.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                        _HTTPPost.SetRequestHeader("Accept-Language", "ko-KR");
                        _HTTPPost.SetRequestHeader("Accept-Encoding", "gzip, deflate");

                        _HTTPPost.Send($"dbControl=getMallOrderListCnt&CONNECTCODE=PC&siteUrl=tormenex.net&CLASS=DBPro&keyword={Uri.EscapeDataString(KeyWordList[j].KeyWord)}&pagenum={i}&DATAS={SDate}");
                        JResult = JObject.Parse(_HTTPPost.ResponseText);

                        for (int z = 0; z < 20; z++)
                        {
                            try
                            {
                                DateTime RegDateTime = DateTime.Parse((string)JResult["data"][z]["I"]);
                                Shopinginfo shopinginfo = new Shopinginfo();
                                shopinginfo.CName = (string)JResult["data"][z]["C"];
                                shopinginfo.CAddress = (string)JResult["data"][z]["J"];
                                shopinginfo.TelNo = (string)JResult["data"][z]["G"];
                                shopinginfo.Email = (string)JResult["data"][z]["H"];
                                shopinginfo.Category = (string)JResult["data"][z]["O"];
                                shopinginfo.RegDate = RegDateTime.ToString("yyyy.MM.dd");


                                // Collections bound to WPF controls are changed only on the UI
                                // thread. Invoke is synchronous, so _cnt has already been updated
                                // before the worker reads the next row.
                                Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                                {
                                    ShopingList.Add(shopinginfo);
                                    TempStore.Add(shopinginfo);

                                    // While the first page is current, its rows are also added
                                    // straight to the displayed stores collection.
                                    if( (_cnt / 50) == 0)
                                        stores.Add(shopinginfo);

                                    // A new page opens when the page index reaches the number of
                                    // existing pages. For example, with _cnt at 50 and one page,
                                    // page "2" is created and becomes LastPage.
                                    if ((_cnt / 50) >= AllExtractinfo.Count)
                                    {
                                        // 새로운 페이지 추가
                                        AllExtractinfo.Add(new ObservableCollection<Model.Shopinginfo>());
                                        Page cPage = new Page();
                                        cPage.IDX = ((_cnt / 50) + 1).ToString();
                                        cPage.BackColor = "#26c265";

                                        LastPage = (_cnt / 50) + 1;
                                        // Up to five number buttons are shown. From page 6 on,
                                        // RemoveAt(2) drops the leftmost number button, so buttons
                                        // 1 to 5 become 2 to 6.
                                        if ((_cnt / 50) + 1 <= 5)
                                        {
                                            // Clears the highlight on the previous last number
                                            // button before the new, highlighted button is
                                            // inserted after it.
                                            PageList[PageList.Count - 3].BackColor = "Transparent";
                                            PageList.Insert(PageList.Count - 2, cPage);
                                            // The grid jumps to the newest page so that incoming
                                            // rows stay visible.
                                            stores = AllExtractinfo[AllExtractinfo.Count - 1];

                                        }
                                        else
                                        {
                                            PageList[PageList.Count - 3].BackColor = "Transparent";
                                            PageList.RemoveAt(2);
                                            PageList.Insert(PageList.Count - 2, cPage);

                                            stores = AllExtractinfo[AllExtractinfo.Count - 1];
                                        }
                                    }
                                    // Appends the row to its page, then advances the counter that
                                    // chooses the page for the next row.
                                    AllExtractinfo[_cnt / 50].Add(shopinginfo);
                                    _cnt++;
                                }));

                                // rowCount counts the rows of this run. TotalSearchCount shows
                                // it with thousands separators, so 12345 becomes "12,345".
                                // AutoScrool receives each new row.
                                rowCount++;
                                SearchCount = rowCount.ToString();
                                AutoScrool = shopinginfo;
                                TotalSearchCount = string.Format("{0:#,0}", int.Parse(SearchCount));
                            }
                            catch (Exception)
                            {

                            }
                        }

                        // The keyword is marked "O" after each page of it is processed.
                        KeyWordList[j].State = "O";

                        // Once more than 5000 rows have built up, ExcelCommand saves and ShopingList
                        // is emptied. TempStore and the pages are not touched.
                        if (ShopingList.Count > 5000)
                        {
                            Module_Main.ShowMessageBox("자동저장", "자동저장 완료");
                            this.ExcelCommand();
                            ShopingList.Clear();
                        }
                    }
                }
                catch (Exception)
                {
                    // A keyword whose request or response fails is not done: it goes back to
                    // 대기, as SearchStop leaves it.
                    KeyWordList[j].State = "대기";
                    continue;
                }

                // A keyword is marked done only if ShopingList is non-empty at this point. After
                // an auto-save has emptied it, that check can fail.
                if (ShopingList.Count == 0)
                {
                    continue;
                }
                else
                {
                    KeyWordList[j].State = "O";
                    SearchStateText = "※추출완료";
                }
            }

            // The completion message is shown after the last keyword, even if every keyword was
            // skipped.
            Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
            {
                Module_Main.ShowMessageBox(null, "검색을 완료하였습니다.");
            }));
        }

        public string ChartColumnWidth { get { return _ChartColumnWidth; } set { _ChartColumnWidth = value; OnPropertyChanged("ChartColumnWidth"); } }


        public SeriesCollection SeriesCollection
        {
            get { return _SeriesCollection; }
            set
            {
                _SeriesCollection = value;
                RaisePropertyChanged("SeriesCollection");

            }
        }

        public SeriesCollection SeriesCollection2
        {
            get { return _SeriesCollection2; }
            set
            {
                _SeriesCollection2 = value;
                RaisePropertyChanged("SeriesCollection2");
            }
        }


        /// <summary>
        /// When the chart toggle is on, opens the chart column and builds two bar charts from every
        /// row in AllExtractinfo. The first chart shows the five largest top-level categories. The
        /// second shows the five largest address prefixes plus an extra bar for the rest. When the
        /// toggle is off, it only collapses the column.
        /// </summary>
        public void ChartOpenClose()
        {
            if (ChartCheckd == true)
            {
                // A column width of "332" shows the charts and "0" hides them.
                ChartColumnWidth = "332";

                SeriesCollection = new SeriesCollection();
                SeriesCollection2 = new SeriesCollection();

                try
                {

                    SeriesCollection series = new SeriesCollection();
                    List<Shopinginfo> TempSerchResult = new List<Shopinginfo>();

                    foreach (ObservableCollection<Model.Shopinginfo> c in AllExtractinfo)
                    {
                        foreach (Shopinginfo x in c)
                            TempSerchResult.Add(x);
                    }


                    // The top-level category is the trimmed text before the first '>'. For
                    // example, "A > B" and "A > C" both count as "A".
                    IEnumerable<string> categories = TempSerchResult.Select(dr => dr.Category.Split('>')[0].Trim());
                    categories = categories.Distinct();
                    Dictionary<string, int> Count_By_Category = new Dictionary<string, int>();

                    foreach (string Cate in categories)
                    {
                        // Counts the rows for each distinct key with a full scan per key. A row
                        // whose Category is null throws and ends up in the catch.
                        int count = TempSerchResult.Where(C => Cate.Equals(C.Category.Split('>')[0].Trim())).Count();
                        Count_By_Category.Add(Cate, count);
                    }

                    int cnt = 0;

                    // Keys are taken in descending order of count, and the loop stops after five.
                    // Each RowSeries is created on the UI thread through the dispatcher, and its
                    // label reads as "key(count)".
                    foreach (var item in Count_By_Category.OrderByDescending(key => key.Value))
                    {

                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => {
                            series.Add(new RowSeries { Title = item.Key, Values = new ChartValues<ObservableValue>() { new ObservableValue(item.Value) }, LabelPoint = chartPoint => string.Format("{1}({0})", chartPoint.X, item.Key), DataLabels = true, FontWeight = FontWeights.Regular, StrokeThickness = 0, Stroke = null, RowPadding = 15, Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")) });
                        }));

                        cnt++;
                        if(cnt == 5)
                        {
                            break;
                        }
                    }
                    SeriesCollection = series;
                }
                catch (Exception exc)
                {
                    // Any failure in building this chart shows the full exception text in a
                    // message box. The second chart is still attempted.
                    MessageBox.Show(exc.ToString());
                }

                try
                {

                    SeriesCollection series = new SeriesCollection();
                    List<Shopinginfo> TempSerchResult = new List<Shopinginfo>();

                    foreach (ObservableCollection<Model.Shopinginfo> c in AllExtractinfo)
                    {
                        foreach (Shopinginfo x in c)
                            TempSerchResult.Add(x);
                    }

                    // The region key is the trimmed text before the first '구' in the address. For
                    // example, "A B구 C" becomes "A B", and an address without that character is
                    // used whole.
                    IEnumerable<string> categories = TempSerchResult.Select(dr => dr.CAddress.Split('구')[0].Trim());
                    categories = categories.Distinct();
                    int cnt = 0;
                    Dictionary<string, int> Count_By_Category = new Dictionary<string, int>();

                    foreach (string Cate in categories)
                    {
                        // Rows whose address is exactly "--" are left out of the counts. Their key
                        // can still appear with a count of zero.
                        int count = TempSerchResult.Where(C => Cate.Equals(C.CAddress.Split('구')[0].Trim()) && C.CAddress != "--").Count();
                        Count_By_Category.Add(Cate, count);
                    }

                    int sum = 0;

                    // The first five keys in descending order get their own bars, and the counts
                    // of the rest are summed. For example, with eight keys the last three are
                    // added together into sum.
                    foreach (var item in Count_By_Category.OrderByDescending(key => key.Value))
                    {
                        if(cnt < 5)
                         Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => { series.Add(new RowSeries { Title = item.Key, Values = new ChartValues<ObservableValue>() { new ObservableValue(item.Value) }, LabelPoint = chartPoint => string.Format("{1}({0})", chartPoint.X, item.Key), DataLabels = true, FontWeight = FontWeights.Regular, StrokeThickness = 0, Stroke = null, RowPadding = 15, Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")) }); }));
                        else
                            sum += item.Value;

                        cnt++;
                    }

                    // The extra bar, labelled "기타", is added only when there were more than five
                    // keys.
                    if (cnt > 5)
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => { series.Add(new RowSeries { Title = "기타", Values = new ChartValues<ObservableValue>() { new ObservableValue(sum) }, LabelPoint = chartPoint => string.Format("기타({0})", chartPoint.X), DataLabels = true, FontWeight = FontWeights.Regular, StrokeThickness = 0, Stroke = null, RowPadding = 15, Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF")) }); }));

                    SeriesCollection2 = series;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.ToString());
                }
            }
            else if (ChartCheckd == false)
            {
                ChartColumnWidth = "0";
            }
        }

        /// <summary>
        /// Bound to the chart toggle. ChartMapCommand reads it to decide whether to open or close
        /// the chart column.
        /// </summary>
        public bool ChartCheckd { get { return _ChartCheckd; } set { _ChartCheckd = value; OnPropertyChanged("ChartCheckd"); } }


        public ICommand ChartMapCommand
        {
            get
            {
                if (_ChartMapCommand == null)
                {
                    _ChartMapCommand = new RelayCommand((param) => this.ChartOpenClose());
                }
                return _ChartMapCommand;
            }
        }


        /// <summary>
        /// Adds the typed text to KeyWordList and clears the input. With the default indexKey the
        /// keyword gets a leading space, so "bag" is stored as " bag"; with "N" it is stored as
        /// typed. Duplicates are not checked.
        /// </summary>
        public void SearchKeyword(string indexKey = "")
        {
            string insertSearch = "";

            // Empty input and input of only whitespace are rejected with a message.
            if (string.IsNullOrEmpty(SearchWord) || SearchWord.Trim().Equals(string.Empty))
            {
                Module_Main.ShowMessageBox(null, "입력된 키워드가 없습니다. 키워드를 입력해주세요.");
            }
            else
            {

                if (indexKey != "N")
                {
                    SearchKeyWord SearchKeyWordList = new SearchKeyWord();
                    insertSearch = insertSearch + " " + SearchWord;
                    SearchKeyWordList.KeyWord = insertSearch;
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => {
                            KeyWordList.Add(SearchKeyWordList);
                    }));
                }
                else
                {
                    SearchKeyWord SearchKeyWordList = new SearchKeyWord();
                    insertSearch += SearchWord;
                    SearchKeyWordList.KeyWord = insertSearch;
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => {
                        KeyWordList.Add(SearchKeyWordList);
                    }));
                }
                // Clearing SearchWord also refreshes the bound input box through the setter.
                SearchWord = string.Empty;

                if (indexKey != "N")
                {
                    if (SearchWord.Length > 0)
                    {
                        SearchKeyWord SearchKeyWordList = new SearchKeyWord();
                        insertSearch += SearchWord;
                        SearchKeyWordList.KeyWord = insertSearch;

                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => {
                            KeyWordList.Add(SearchKeyWordList);
                        }));

                        SearchWord = string.Empty;
                        SearchKeyWord SearchKeyWordList2 = new SearchKeyWord();
                        SearchKeyWordList2.KeyWord = SearchWord;
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() => {
                            KeyWordList.Add(SearchKeyWordList2);
                        }));

                    }
                }
            }
        }


        /// <summary>
        /// Deletes the checked keywords after confirmation. It refuses while extraction runs, when
        /// the list is empty or when nothing is checked.
        /// </summary>
        public void SelectedItemDel()
        {
            if (IsCurrentWorkerIdle() == false)
            {
                Module_Main.ShowMessageBox(null, "추출작업이 진행중입니다.");
                return;
            }

            if (KeyWordList.Count == 0)
            {
                Module_Main.ShowMessageBox(null, "삭제할 키워드가 존재하지 않습니다.");
                return;
            }
            if (KeyWordList.Count(x => x.Checked == true) < 1)
            {
                Module_Main.ShowMessageBox(null, "삭제할 키워드를 선택해주세요.");
            }
            else
            {
                Module_Main.ShowMessageBoxYesNo("", "키워드 선택항목 삭제하겠습니까?");
                if (Module_Main.IsYesNo == false)
                {
                    return;
                }

                try
                {
                    // Walks backwards so that each RemoveAt shifts only indexes already visited.
                    // With four keywords where 1 and 3 are checked, index 3 is removed first, then
                    // index 1.
                    for (int i = KeyWordList.Count - 1; i > -1; i--)
                    {
                        if (KeyWordList[i].Checked == false)
                        {
                            continue;
                        }
                        else
                        {
                            KeyWordList.RemoveAt(i);
                        }
                    }
                }
                catch
                { }
                // Setting the select-all flag to false also writes false into every remaining
                // keyword's Checked.
                IsCheckedAllTargetkeyword = false;
            }
        }

        /// <summary>
        /// Sends every row in TempStore as a JSON array through Util.PayWeb.Send, then writes the
        /// same rows to a desktop CSV. It refuses while the extraction thread is alive, unless that
        /// thread's auto-save calls it, or when TempStore is empty.
        /// </summary>
        public void ExcelCommand()
        {
            if (IsCurrentWorkerIdle() == false && Thread.CurrentThread != Module_Main.thr_Work)
            {
                Module_Main.ShowMessageBox(null, "추출작업이 진행중입니다.");
                return;
            }

            // TempStore is static and gathers rows from every run since the last reset or
            // confirmed restart, so each save holds all rows since then.
            if (TempStore.Count < 1)
            {
                Module_Main.ShowMessageBox(null, "저장할 항목이 없습니다.");
                return;
            }

            try
            {
                // Builds the JSON by string concatenation, one object per row, with a comma before
                // every object but the first. Each value is written as an escaped JSON string, and
                // a null field as null.
                string json1 = "[";

                foreach (Shopinginfo shopinfo in TempStore)
                {
                    if (json1 != "[")
                    {
                        json1 += ",";
                    }
                    json1 += "{\"name\":" + JsonConvert.ToString(shopinfo.CName) + ",\"address\":" + JsonConvert.ToString(shopinfo.CAddress) + ",\"tel\":" + JsonConvert.ToString(shopinfo.TelNo) + ",\"email\":" + JsonConvert.ToString(shopinfo.Email) + ",\"category\":" + JsonConvert.ToString(shopinfo.Category) + ",\"regdate\":" + JsonConvert.ToString(shopinfo.RegDate) + "}";
                }

                json1 += "]";

                // The send happens before the file is written. If it throws, no CSV is produced.
                Util.PayWeb.Send(json1, "네이버", Memcode);

                // The file name is a bracketed label with the current time as yyyyMMddHHmmss,
                // followed by the row count and a suffix. That format contains no '.' or ':', so
                // the replacements leave it unchanged.
                this.Excel(TempStore.ToList(), "[플레이스_정보수집기 쇼핑_신규사업자_추출 " + DateTime.Now.ToString("yyyyMMddHHmmss").Replace('.', ' ').Replace(':', ' ') + "]" + TempStore.Count.ToString() + "개",
                "상호,주소,전화번호,이메일주소,업종,등록일\n");
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.ToString());
                Module_Main.ShowMessageBox("", "저장중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", exc.ToString());
            }

      
        }

        /// <summary>
        /// Writes the header line and then one line per row to a .csv file on the desktop. A value
        /// with a comma, quote or line break is quoted, and each line ends with a trailing comma
        /// before "\n".
        /// </summary>
        public void Excel(List<Shopinginfo> infoList, string filename, string columNames)
        {
            // '*' and '.' are stripped from the name before ".csv" is appended. FileMode.Create
            // then overwrites any file with the same name.
            string fileStr = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), filename.Replace("*", "").Replace(".", ""));
            fileStr += ".csv";

            FileStream fs = new FileStream(fileStr, FileMode.Create, FileAccess.Write);
            // Encoding.Default on .NET Framework is the system's ANSI code page, so the text is
            // not written as UTF-8.
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);

            sw.Write(columNames);
            foreach (Shopinginfo shopinginfo in infoList)
            {
                string line = string.Empty;
                line += shopinginfo.CName.CsvField() + ",";
                line += shopinginfo.CAddress.CsvField() + ",";
                line += shopinginfo.TelNo.CsvField() + ",";
                line += shopinginfo.Email.CsvField() + ",";
                line += shopinginfo.Category.CsvField() + ",";
                line += shopinginfo.RegDate.CsvField() + ",";
                line += "\n";
                sw.Write(line);
            }
            sw.Close();
            fs.Close();

            // The confirmation appears only after both streams have closed.
            Module_Main.ShowMessageBox(null, "바탕화면에 [쇼핑 신규사업자 추출] 리스트가 저장되었습니다.");
        }

        /// <summary>
        /// Aborts the extraction thread and empties the keyword list. If thr_Work is null, the
        /// resulting exception is swallowed.
        /// </summary>
        public void LogOut()
        {
            try
            {
                Module_Main.thr_Work.Abort();
            }
            catch
            {
            }
            if (KeyWordList != null) KeyWordList.Clear();
        }

        /// <summary>
        /// Static, so it is shared by every instance of this view model, and it starts empty.
        /// </summary>
        public static List<Naver_AD_Click.Model.Shopinginfo> TempStore { get; set; } = new List<Naver_AD_Click.Model.Shopinginfo>();
        
        /// <summary>
        /// Handles a click on a pager button, where p is the Page that was clicked. Arrow buttons
        /// move the highlight or the five-button window. A number button selects its page directly.
        /// Each branch points stores at the matching AllExtractinfo entry.
        /// </summary>
        private void ChagePage(object p)
        {
            if (p == null)
                return;
            Page clickedPage = p as Page;

            // The "..." button is ignored, and the click is refused while Module_Main.IsWorking(1)
            // reports true.
            if (clickedPage.IDX == "...")
                return;

            if (Module_Main.IsWorking(1))
            {
                return;
            }

            // ◀◀ rebuilds the pager with pages 1 to 5, or fewer if LastPage is smaller, and shows
            // page 1. If page 1 is already the first button and highlighted, it only shows a
            // message.
            if (clickedPage.IDX == "◀◀")
            {
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                }
                else
                {
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";


                    
                    PageList.Clear();

                    Page pd = new Page();
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "Auto";
                    pd.Height1 = "Auto";
                    pd.Path = "/Resources/Ico_fast_arrow_left.png";
                    pd.IDX = "◀◀";
                    PageList.Add(pd);


                    pd = new Page();
                    pd.IDX = "◀";
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "5";
                    pd.Height1 = "10";
                    pd.Path = "/Resources/pager_left_left.png";
                    PageList.Add(pd);

                    // With LastPage at 8, this adds buttons 1 to 5, and only button 1 is
                    // highlighted.
                    for (int i = 1; i <= LastPage; i++)
                    {
                        pd = new Page();
                        if (i == 1)
                            pd.BackColor = "#26c265";
                        else
                        {
                            if (i > 5)
                            {
                                break;
                            }
                            else
                                pd.BackColor = "Transparent";
                        }

                        pd.IDX = i.ToString();
                        PageList.Add(pd);
                    }


                    pd = new Page();
                    pd.IDX = "▶";
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "5";
                    pd.Height1 = "10";
                    pd.Path = "/Resources/pager_left_lright.png";
                    PageList.Add(pd);

                    pd = new Page();
                    pd.IDX = "▶▶";
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "Auto";
                    pd.Height1 = "Auto";
                    pd.Path = "/Resources/Ico_fast_arrow_right.png";
                    pd.border = "1,1,1,1";
                    PageList.Add(pd);


                    stores = AllExtractinfo[0];
                }
            }
            else if (clickedPage.IDX == "▶▶")
            {
                // ▶▶ rebuilds the pager to end at LastPage and shows that page. If the last button
                // already is LastPage and highlighted, it only shows a message.
                if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage && PageList[PageList.Count() - 3].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                }
                else
                {
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";


                    PageList.Clear();

                    Page pd = new Page();
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "Auto";
                    pd.Height1 = "Auto";
                    pd.Path = "/Resources/Ico_fast_arrow_left.png";
                    pd.IDX = "◀◀";
                    PageList.Add(pd);


                    pd = new Page();
                    pd.IDX = "◀";
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "5";
                    pd.Height1 = "10";
                    pd.Path = "/Resources/pager_left_left.png";
                    PageList.Add(pd);

                    // Covers the five pages up to LastPage and skips numbers below 1. A LastPage
                    // of 8 gives 4 to 8, and 3 gives 1 to 3.
                    for (int i = LastPage - 4; i <= LastPage; i++)
                    {
                        pd = new Page();
                        if (i == LastPage)
                            pd.BackColor = "#26c265";
                        else
                        {
                            if (i >= 1)
                                pd.BackColor = "Transparent";
                            else
                                continue;
                        }

                        pd.IDX = i.ToString();
                        PageList.Add(pd);
                    }


                    pd = new Page();
                    pd.IDX = "▶";
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "5";
                    pd.Height1 = "10";
                    pd.Path = "/Resources/pager_left_lright.png";
                    PageList.Add(pd);

                    pd = new Page();
                    pd.IDX = "▶▶";
                    pd.Visible1 = "Hidden";
                    pd.Visible2 = "Visible";
                    pd.Width = "0";
                    pd.Width1 = "Auto";
                    pd.Height1 = "Auto";
                    pd.Path = "/Resources/Ico_fast_arrow_right.png";
                    pd.border = "1,1,1,1";
                    PageList.Add(pd);


                    stores = AllExtractinfo[LastPage - 1];
                }
            }
            else if (clickedPage.IDX == "◀")
            {
                // ◀ has three cases: the first page is already shown; the window already starts at
                // 1, so only the highlight moves; or the window slides left by one.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                }
                else if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor != "#26c265")
                {
                    // Scans the number buttons from right to left. On finding the highlighted one,
                    // it sets check to 1, and the next button to its left is highlighted and
                    // shown, which sets check to 2.
                    int check = 0;
                    for (int i = PageList.Count() - 3; i >= 3; i--)
                    {
                        if (PageList[i].BackColor == "#26c265")
                        {
                            PageList[i].BackColor = "Transparent";
                            check = 1;
                        }
                        else
                        {

                            if (check != 1)
                            {
                                PageList[i].BackColor = "Transparent";
                            }
                            else
                            {
                                check = 2;
                                PageList[i].BackColor = "#26c265";
                                stores = AllExtractinfo[int.Parse(PageList[i].IDX) - 1];
                            }
                        }
                    }


                    // If no button to the left was highlighted, the first button, page 1, is
                    // highlighted and shown.
                    if (check != 2)
                    {
                        PageList[2].BackColor = "#26c265";
                        stores = AllExtractinfo[0];
                    }
                }
                else
                {

                    // The window starts above 1, so the last number button is dropped and the
                    // previous page is inserted first and shown. For example, buttons 3 to 7
                    // become 2 to 6 with 2 highlighted.
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";



                    PageList.RemoveAt(PageList.Count - 3);

                    Page page = new Page();

                    page.IDX = (int.Parse(PageList[2].IDX) - 1).ToString();
                    page.BackColor = "#26c265";

                    PageList.Insert(2, page);

                    stores = AllExtractinfo[int.Parse(page.IDX) - 1];
                }
            }
            else if (clickedPage.IDX == "▶")
            {
                // ▶ mirrors ◀: the last page is already shown; the window already ends at
                // LastPage, so only the highlight moves right; or the window slides right by one.
                if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage && PageList[PageList.Count() - 3].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                }
                else if (int.Parse(PageList[PageList.Count() - 3].IDX) >= LastPage && PageList[PageList.Count() - 3].BackColor != "#26c265")
                {
                    int check = 0;
                    // Scans from the first number button to the second-to-last. The button just
                    // after the highlighted one becomes highlighted and is shown.
                    for (int i = 2; i <= PageList.Count() - 4; i++)
                    {
                        if (PageList[i].BackColor == "#26c265")
                        {
                            PageList[i].BackColor = "Transparent";
                            check = 1;
                        }
                        else
                        {
                            if (check != 1)
                            {
                                PageList[i].BackColor = "Transparent";
                            }
                            else
                            {
                                check = 2;
                                PageList[i].BackColor = "#26c265";
                                stores = AllExtractinfo[int.Parse(PageList[i].IDX) - 1];
                            }
                        }
                    }


                    // If nothing after the old highlight was found, the last number button is
                    // highlighted and its page is shown.
                    if (check != 2)
                    {
                        PageList[PageList.Count() - 3].BackColor = "#26c265";
                        stores = AllExtractinfo[int.Parse(PageList[PageList.Count - 3].IDX) - 1];
                    }
                }
                else
                {
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";

                    // Drops the first number button and appends the page after the current last
                    // one, then highlights and shows it. For example, buttons 2 to 6 become 3 to 7
                    // with 7 shown.
                    PageList.RemoveAt(2);

                    Page page = new Page();
                    page.IDX = (int.Parse(PageList[PageList.Count - 3].IDX) + 1).ToString();
                    page.BackColor = "#26c265";

                    PageList.Insert(PageList.Count - 2, page);

                    stores = AllExtractinfo[int.Parse(page.IDX) - 1];
                }
            }
            else
            {
                // A number button clears every highlight, highlights itself and shows the page
                // named by its IDX.
                for (int i = 0; i < PageList.Count(); i++)
                    PageList[i].BackColor = "Transparent";


                clickedPage.BackColor = "#26c265";

                stores = AllExtractinfo[int.Parse(clickedPage.IDX) - 1];
            }
        }

        /// <summary>
        /// Alternates StateColor between two colours every 800 ms while the extraction thread runs,
        /// so it stops when the run ends or is stopped.
        /// </summary>
        public void BlinkStateColor()
        {
            int i = 0;
            while (IsCurrentWorkerIdle() == false)
            {
                if (i % 2 == 0)
                {
                    StateColor = "#26c265";
                }
                else
                {
                    StateColor = "#333";
                }

                Thread.Sleep(800);

                i++;
            }
        }
    }
}
