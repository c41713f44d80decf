/*
 * Searches a business-data web service for shop operators matching each queued keyword, and pages
 * through the results on a background thread. It files every returned row into pages of 50 for a
 * WPF grid. The worker kept in Module_Main.thr_Work runs GetDataFunc, which moves each new row
 * onto the UI thread and appends it to ShopingList, the static TempStore and the current entry of
 * AllExtractinfo. PageList holds the pager buttons that ChagePage rearranges. ChartOpenClose
 * builds two LiveCharts row charts from all pages, and ExcelCommand passes the rows to PayWeb.Send
 * and writes them as a CSV file on the desktop. Most commands refuse to run while the worker
 * thread is alive.
 */
using LiveCharts;
using LiveCharts.Defaults;
using LiveCharts.Wpf;
using Microsoft.Win32;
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
using System.Windows.Interop;
using System.Windows.Media;
using WinHttp;

namespace Naver_AD_Click.ViewModel
{
    /// <summary>
    /// View model behind the shop-operator extraction page; Name returns a fixed string that
    /// identifies it as an IPageViewModel.
    /// </summary>
    public class ShoppingoperatorextractionViewModel : ObservableObject, IPageViewModel
    {
        #region >> 필드 선언

        /// <summary>
        /// Thread running BlinkStateColor, started anew by every GetDataFunc call while results
        /// are fetched. It ends with the run.
        /// </summary>
        private Thread BlinkThread;
        public Thread CurrentWorker;
        /// <summary>
        /// Passed as the last argument of PayWeb.Send when results are exported.
        /// </summary>
        public string Memcode;

        MainWindowViewModel _mainWindowModel;
        /// <summary>
        /// Backing field of stores, the 50-row page the grid shows. The pager reassigns it to
        /// entries of AllExtractinfo, so after the first page change it refers to one of those
        /// collections rather than a separate list.
        /// </summary>
        private ObservableCollection<Shopinginfo> _stores;
        public Shopinginfo Shopinginfo;
        private Shopinginfo _Sstore;
        /// <summary>
        /// Set by GetDataFunc to each row right after that row has been filed.
        /// </summary>
        private Shopinginfo _AutoScrool = new Shopinginfo();
        /// <summary>
        /// Pager buttons in a fixed layout: index 0 is "◀◀", index 1 is "◀", then up to five
        /// numbered buttons, and the last two are "▶" and "▶▶". So new page buttons are inserted at
        /// Count - 2, the last numbered button sits at Count - 3 and the first at index 2. The
        /// highlighted button has BackColor "#26c265".
        /// </summary>
        private ObservableCollection<Page> _PageList = new ObservableCollection<Page>();
        /// <summary>
        /// One collection per result page. Row number n (counted from 0 in _cnt) goes to index n /
        /// 50, so page button "k" shows AllExtractinfo[k - 1]. Example: row 120 lands in index 2
        /// and is shown by button "3".
        /// </summary>
        public List<ObservableCollection<Shopinginfo>> AllExtractinfo = new List<ObservableCollection<Shopinginfo>>();

        private System.Windows.Input.ICommand _SearchStopButtonClickCommand;

        private System.Windows.Input.ICommand _ChartMapCommand;

        private bool _ChartCheckd;

        private System.Windows.Input.ICommand _ChangeCommand;

        private System.Windows.Input.ICommand _SearchKeyWordCommand;

        private System.Windows.Input.ICommand _SelectedItemDelCommand;

        private System.Windows.Input.ICommand _SearchButtonClickCommand;

        private System.Windows.Input.ICommand _ResetButtonCommand;

        private System.Windows.Input.ICommand _ExcelSaveCommand;

        /// <summary>
        /// Highest page number created so far, set when GetDataFunc opens a new page. ◀◀, ▶▶ and ▶
        /// use it as the upper bound of the pager.
        /// </summary>
        private int LastPage = 1;

        /// <summary>
        /// Index of the keyword GetDataFunc is working on; set on each loop pass and reset to 0 by
        /// ResetCommand and SearchStart.
        /// </summary>
        private int LastKeyword = 0;

        private int LastArea = 0;

        /// <summary>
        /// Number of rows filed into AllExtractinfo; it decides both the target page (_cnt / 50)
        /// and when a new page is needed. It keeps counting across runs of GetDataFunc until
        /// ResetCommand or a confirmed restart sets it back to 0, which marks a first run.
        /// </summary>
        private int _cnt = 0;

        public Thread GetDataNewThread = null;

        public string DongItemSelected { get; set; } = string.Empty;

        /// <summary>
        /// Parsed from Country.json in the constructor.
        /// </summary>
        private JObject JCountry = null;

        private string _KeyWordStateColor = "#FF8C90A6";

        private int _TotalCount = 0;

        /// <summary>
        /// Colour of the status indicator. While a run is in progress, BlinkStateColor alternates
        /// it between "#26c265" and "#333" every 800 ms.
        /// </summary>
        private string _StateColor = "#FF26C265";

        /// <summary>
        /// Status label text; it moves through ※추출전, ※추출중, ※추출완료 and ※추출정지 as a run starts,
        /// completes or is stopped, and ResetCommand puts it back.
        /// </summary>
        private string _SearchStateText = "※추출전";

        private string _LabelTotalArea = string.Empty;

        /// <summary>
        /// Row count of the current run as plain digits. TotalSearchCount holds the same number
        /// with group separators.
        /// </summary>
        private string _SearchCount = "0";

        private bool _Checked = false;

        /// <summary>
        /// Grid column widths, kept as strings for binding. These defaults apply until SizeChange
        /// recomputes them from the window width.
        /// </summary>
        private string _NameWidth = "70";

        private string _CNumWidth = "79";

        private string _AddressWidth = "85";

        private string _TelNoWidth = "72";

        private string _EmailWidth = "92";

        private string _RoadAddressWidth = "120";

        private string _DomainWidth = "107";

        #endregion

        #region >> 프로퍼티

        public string Name
        {
            get { return "ShoppingoperatorextractionViewModel"; }
        }

        public Shopinginfo AutoScrool
        {
            get { return _AutoScrool; }
            set { _AutoScrool = value; OnPropertyChanged("AutoScrool"); }
        }

        public ObservableCollection<Page> PageList
        {
            get { return _PageList; }
            set { _PageList = value; OnPropertyChanged("PageList"); }
        }

        /// <summary>
        /// Replacing the collection, as the pager and GetDataFunc do, raises the change
        /// notification so the grid rebinds to the newly chosen page.
        /// </summary>
        public ObservableCollection<Shopinginfo> stores
        {
            get { return _stores; }

            set 
            { 
                _stores = value; 
                OnPropertyChanged("stores"); 
            }
        }

        public Shopinginfo Sstore
        {
            get
            {
                return _Sstore;
            }
            set
            {
                _Sstore = value;
                RaisePropertyChanged("Sstore");
            }
        }

        /// <summary>
        /// Each command is created lazily on first read and then reused, so the view always binds
        /// to the same instance.
        /// </summary>
        public System.Windows.Input.ICommand SearchStopButtonClickCommand
        {
            get
            {
                if (_SearchStopButtonClickCommand == null)
                {
                    _SearchStopButtonClickCommand = new RelayCommand(param => this.SearchStop());
                }

                return _SearchStopButtonClickCommand;
            }
        }

        public System.Windows.Input.ICommand ChartMapCommand
        {
            get
            {
                if (_ChartMapCommand == null)
                {
                    _ChartMapCommand = new RelayCommand(param => this.ChartOpenClose());
                }

                return _ChartMapCommand;
            }
        }

        /// <summary>
        /// Bound to the chart toggle. ChartOpenClose reads it to decide whether to rebuild and show
        /// the charts or to collapse them.
        /// </summary>
        public bool ChartCheckd
        {
            get
            {
                return _ChartCheckd;
            }

            set
            {
                _ChartCheckd = value;
                OnPropertyChanged("ChartCheckd");
            }
        }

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

        public int TotalCount
        {
            get
            {
                return _TotalCount;
            }

            set
            {
                _TotalCount = value;
                OnPropertyChanged("TotalCount");
            }
        }

        public string StateColor
        {
            get
            {
                return _StateColor;
            }

            set
            {
                _StateColor = value;
                OnPropertyChanged("StateColor");
            }
        }

        public string SearchStateText
        {
            get
            {
                return _SearchStateText;
            }

            set
            {
                _SearchStateText = value;
                OnPropertyChanged("SearchStateText");
            }
        }

        public string LabelTotalArea
        {
            get
            {
                return _LabelTotalArea;
            }

            set
            {
                _LabelTotalArea = value;
                OnPropertyChanged("LabelTotalArea");
            }
        }

        public string SearchCount
        {
            get
            {
                return _SearchCount;
            }

            set
            {
                _SearchCount = value;
                OnPropertyChanged("SearchCount");
            }
        }

        public bool Checked
        {
            get
            {
                return _Checked;
            }

            set
            {
                _Checked = value;
                OnPropertyChanged("Checked");
            }
        }

        public string NameWidth
        {
            get
            {
                return _NameWidth;
            }

            set
            {
                _NameWidth = value;
                OnPropertyChanged("NameWidth");
            }
        }

        public string CNumWidth
        {
            get
            {
                return _CNumWidth;
            }

            set
            {
                _CNumWidth = value;
                OnPropertyChanged("CNumWidth");
            }
        }

        public string AddressWidth
        {
            get
            {
                return _AddressWidth;
            }

            set
            {
                _AddressWidth = value;
                OnPropertyChanged("AddressWidth");
            }
        }

        public string TelNoWidth
        {
            get
            {
                return _TelNoWidth;
            }

            set
            {
                _TelNoWidth = value;
                OnPropertyChanged("TelNoWidth");
            }
        }

        public string EmailWidth
        {
            get
            {
                return _EmailWidth;
            }

            set
            {
                _EmailWidth = value;
                OnPropertyChanged("EmailWidth");
            }
        }

        public string RoadAddressWidth
        {
            get
            {
                return _RoadAddressWidth;
            }

            set
            {
                _RoadAddressWidth = value;
                OnPropertyChanged("RoadAddressWidth");
            }
        }

        public string DomainWidth
        {
            get
            {
                return _DomainWidth;
            }

            set
            {
                _DomainWidth = value;
                OnPropertyChanged("DomainWidth");
            }
        }

        public System.Windows.Input.ICommand ChangeCommand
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

        #endregion

        #region >> 생성자
        /// <summary>
        /// Reads Country.json from the working directory and parses it. If the file is missing or
        /// is not valid JSON, File.ReadAllText or JObject.Parse throws and the view model is not
        /// created.
        /// </summary>
        public ShoppingoperatorextractionViewModel(MainWindowViewModel mainWindowModel)
        {
            if (stores == null)
            {
                stores = new ObservableCollection<Shopinginfo>();
            }

            string text = File.ReadAllText("Country.json");
            JCountry = JObject.Parse(text);
            _mainWindowModel = mainWindowModel;
        }

        /// <summary>
        /// Splits 53 % of the main window's current width among the seven columns, in fixed shares
        /// that add up to 98.5 %. Example: a width of 1200 gives s = 636, so NameWidth becomes
        /// 69.96 and both RoadAddressWidth and DomainWidth become 114.48. It reads ActualWidth of a
        /// WPF window, so it has to run on the UI thread after layout.
        /// </summary>
        public void SizeChange()
        {
            double width = Module_Main._MainWindow.ActualWidth;
            double s = (0.53 * width);

            NameWidth = (s * 0.11).ToString();
            CNumWidth = (s * 0.13).ToString();
            AddressWidth = (s * 0.145).ToString();
            TelNoWidth = (s * 0.1).ToString();
            EmailWidth = (s * 0.14).ToString();
            RoadAddressWidth = (s * 0.18).ToString();
            DomainWidth = (s * 0.18).ToString();
        }
        #endregion

        #region >> 콤보박스

        private ObservableCollection<SelectCityComboList> _SelectCityCombo;
        /// <summary>
        /// Unlike the two lists below, this setter raises no change notification, so an existing
        /// binding does not see a newly assigned list.
        /// </summary>
        public ObservableCollection<SelectCityComboList> SelectCityCombo
        {
            get { return _SelectCityCombo; }
            set { _SelectCityCombo = value; }

        }

        private ObservableCollection<SelectProvinceComboList> _SelectProvinceCombo;
        public ObservableCollection<SelectProvinceComboList> SelectProvinceCombo
        {
            get { return _SelectProvinceCombo; }
            set { _SelectProvinceCombo = value; OnPropertyChanged("SelectProvinceCombo"); }

        }

        private ObservableCollection<SelectDongComboList> _SelectDongCombo;
        public ObservableCollection<SelectDongComboList> SelectDongCombo
        {
            get { return _SelectDongCombo; }
            set { _SelectDongCombo = value; OnPropertyChanged("SelectDongCombo"); }

        }


        public string SelectedCity { get; set; } = string.Empty;
        public string SelectedProvince { get; set; } = string.Empty;
        public string SelectedDong { get; set; } = string.Empty;
        public string CityCombo { get; set; } = string.Empty;
        #endregion

        #region >> maindata
        /// <summary>
        /// All rows fetched since the list was last emptied. GetDataFunc appends every row and
        /// empties the list after an automatic export once it passes 5000 rows. Its count also
        /// decides whether a keyword is marked finished.
        /// </summary>
        private ObservableCollection<Shopinginfo> _ShopingList = new ObservableCollection<Shopinginfo>();
        public ObservableCollection<Shopinginfo> ShopingList
        {
            get { return _ShopingList; }
            set
            {
                _ShopingList = value;
                OnPropertyChanged("ShopingList");
            }
        }
        #endregion

        #region >> 값

        private ObservableCollection<SearchKeyWord> _KeyWordList = new ObservableCollection<SearchKeyWord>();
        /// <summary>
        /// Delay in whole seconds, kept as text for binding. SearchStart rejects empty, non-numeric
        /// and zero or negative values, and GetDataFunc turns the value into a random pause before
        /// each page request.
        /// </summary>
        private string _DelayTime = "3";
        private bool _IsCheckedAllTargetkeyword = false;
        private string _SearchWord = string.Empty;
        private string _ChartColumnWidth = "0";

        public ObservableCollection<Naver_AD_Click.Model.SearchKeyWord> KeyWordList
        {
            get { return _KeyWordList; }
            set { _KeyWordList = value; OnPropertyChanged("KeyWordList"); }
        }
        public System.Windows.Input.ICommand SearchKeyWordCommand
        {
            get
            {
                if (_SearchKeyWordCommand == null)
                {
                    _SearchKeyWordCommand = new RelayCommand(param => this.SearchKeyword());
                }

                return _SearchKeyWordCommand;
            }
        }

        public System.Windows.Input.ICommand SelectedItemDelCommand
        {
            get
            {
                if (_SelectedItemDelCommand == null)
                {
                    _SelectedItemDelCommand = new RelayCommand(param => this.SelectedItemDel());
                }

                return _SelectedItemDelCommand;
            }
        }

        public System.Windows.Input.ICommand SearchButtonClickCommand
        {
            get
            {
                if (_SearchButtonClickCommand == null)
                {
                    _SearchButtonClickCommand = new RelayCommand(param => this.SearchStart());
                }

                return _SearchButtonClickCommand;
            }
        }

        public System.Windows.Input.ICommand ResetButtonCommand
        {
            get
            {
                if (_ResetButtonCommand == null)
                {
                    _ResetButtonCommand = new RelayCommand(param => this.ResetCommand());
                }

                return _ResetButtonCommand;
            }
        }

        public System.Windows.Input.ICommand ExcelSaveCommand
        {
            get
            {
                if (_ExcelSaveCommand == null)
                {
                    _ExcelSaveCommand = new RelayCommand(param => this.ExcelCommand());
                }

                return _ExcelSaveCommand;
            }
        }

        public string DelayTime
        {
            get
            {
                return _DelayTime;
            }
            set
            {
                _DelayTime = value;
                OnPropertyChanged("DelayTime");
            }
        }

        /// <summary>
        /// Setting this ticks or unticks every keyword in KeyWordList at once. SelectedItemDel sets
        /// it back to false after deleting.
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
                foreach (SearchKeyWord searchKeyWord in KeyWordList)
                    searchKeyWord.Checked = _IsCheckedAllTargetkeyword;
                OnPropertyChanged("IsCheckedAllTargetkeyword");
            }
        }

        public string SearchWord
        {
            get
            {
                return _SearchWord;
            }
            set
            {
                _SearchWord = value;
                OnPropertyChanged("SearchWord");
            }
        }

        /// <summary>
        /// Checks run in this order: nothing to reset, then a running worker, then a yes/no
        /// confirmation. Only after a yes are the counters, lists, pager, chart, TempStore and _cnt
        /// cleared; the thread fields are left as they are.
        /// </summary>
        public void ResetCommand()
        {
            // Stops here only when both the current page and the keyword list are empty.
            if (stores.Count() <= 0 && !(KeyWordList.Count() > 0))
            {
                Module_Main.ShowMessageBox("", "초기화할 항목이 없습니다.");
                return;
            }
            if (IsCurrentWorkerIdle() == false)
            {
                Module_Main.ShowMessageBox(null, $"추출작업이 진행중입니다.");
                return;
            }

            Module_Main.ShowMessageBoxYesNo("", "정말 초기화 하겠습니까?");
            if (Module_Main.IsYesNo == false) return;
            try
            {
                SearchStateText = "※추출전";
                LabelTotalArea = string.Empty;
                SearchCount = "0";
                TotalSearchCount = "0";
                stores.Clear();
                KeyWordList.Clear();
                StateColor = "#353642";
                DelayTime = "3";

                LastKeyword = 0;
                LastPage = 0;
                LastArea = 0;
                PageList.Clear();
                // A fresh collection is assigned after clearing, so bindings receive a property
                // change as well as the reset of the old list.
                PageList = new ObservableCollection<Page>();
                AllExtractinfo = new List<ObservableCollection<Shopinginfo>>();
                ShopingList = new ObservableCollection<Shopinginfo>();
                TempStore.Clear();
                _cnt = 0;

                // Unticking the toggle and setting the column width to 0 leaves the chart area in
                // the same closed state ChartOpenClose produces.
                ChartCheckd = false;
                ChartColumnWidth = "0";
            }
            catch
            { }
        }
        #endregion

        #region >> 라이브차트

        public string ChartColumnWidth
        {
            get
            {
                return _ChartColumnWidth;
            }

            set
            {
                _ChartColumnWidth = value;
                OnPropertyChanged("ChartColumnWidth");
            }
        }

        private LiveCharts.SeriesCollection _SeriesCollection = new SeriesCollection();
        private LiveCharts.SeriesCollection _SeriesCollection2 = new SeriesCollection();

        public LiveCharts.SeriesCollection SeriesCollection
        {
            get { return _SeriesCollection; }
            set
            {
                _SeriesCollection = value;
                RaisePropertyChanged("SeriesCollection");
            }
        }

        public LiveCharts.SeriesCollection SeriesCollection2
        {
            get { return _SeriesCollection2; }
            set
            {
                _SeriesCollection2 = value;
                RaisePropertyChanged("SeriesCollection2");
            }
        }

        /// <summary>
        /// When ChartCheckd is true, widens the chart column to 332 and rebuilds both charts from
        /// every row in AllExtractinfo. When it is false, only collapses the column to 0 and keeps
        /// the old series. Each chart is built in its own try block, so if the first fails its
        /// exception text is shown in a message box and the second is still built.
        /// </summary>
        public void ChartOpenClose()
        {
            if (ChartCheckd)
            {
                ChartColumnWidth = "332";
                // Both collections are blanked first, so a chart whose build fails stays empty
                // instead of keeping older series.
                SeriesCollection = new SeriesCollection();
                SeriesCollection2 = new SeriesCollection();
                try
                {
                    LiveCharts.SeriesCollection series = new SeriesCollection();
                    List<Shopinginfo> list = new List<Shopinginfo>();
                    foreach (ObservableCollection<Shopinginfo> itm in AllExtractinfo)
                    {
                        foreach (Shopinginfo it in itm)
                            list.Add(it);
                    }
                    // A row's category is the address text before its first '동' character,
                    // trimmed; an address without that character stays whole. Example: "부산 동래구
                    // 온천동" gives "부산". A row whose CAddress is null throws here and ends this
                    // chart's build in the catch below.
                    var Categorys = list.Select(_Tmp => _Tmp.CAddress.Split('동')[0].Trim());
                    // Distinct keeps each category once. The Dictionary.Add below relies on this,
                    // because adding an existing key would throw.
                    Categorys = Categorys.Distinct();

                    Dictionary<string, int> Count_By_Category = new Dictionary<string, int>();

                    foreach (string Cate in Categorys)
                    {
                        // The whole list is rescanned once per category, so the cost grows with
                        // rows times categories.
                        int Count = list.Where(C => Cate == C.CAddress.Split('동')[0].Trim()).Count();
                        Count_By_Category.Add(Cate, Count);
                    }
                    int sum = 0;
                    int cnt = 0;
                    // Categories are visited in descending count order. The five with the highest
                    // counts get their own rows and all the others are added into sum. Example:
                    // counts 1, 2, 3, 4, 5, 10 and 20 give five rows for 20, 10, 5, 4 and 3 and a
                    // 기타 row of 3.
                    foreach (var item in Count_By_Category.OrderByDescending(key => key.Value))
                    {
                        if (cnt < 5)
                        {
                            // RowSeries and brush objects are created through the dispatcher
                            // because WPF objects belong to the thread that creates them.
                            Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                            {
                                series.Add(new RowSeries
                                {
                                    Title = item.Key,
                                    Values = new ChartValues<ObservableValue> {
                    new ObservableValue(item.Value)
                                },
                                    LabelPoint = chartPoint => string.Format("{1}({0})", chartPoint.X, item.Key),
                                    DataLabels = true,
                                    FontWeight = FontWeights.Regular,
                                    StrokeThickness = 0,
                                    Stroke = null,
                                    RowPadding = 15,
                                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))
                                });
                            }));
                        }
                        else
                            sum += item.Value;
                        cnt++;
                    }
                    // cnt ends as the number of categories, so a 기타 row appears only when there
                    // are six or more. With exactly five, nothing is summed and no extra row is
                    // added.
                    if (cnt > 5)
                    {
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            series.Add(new RowSeries
                            {
                                Title = "기타",
                                Values = new ChartValues<ObservableValue> {
                new ObservableValue(sum)
                            },
                                LabelPoint = chartPoint => string.Format("기타({0})", chartPoint.X),
                                DataLabels = true,
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 15,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))
                            });
                        }));
                    }

                    // Assigning the finished collection raises the notification that makes the
                    // chart show it.
                    SeriesCollection = series;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.ToString());
                }

                try
                {
                    LiveCharts.SeriesCollection series2 = new SeriesCollection();
                    List<Shopinginfo> list = new List<Shopinginfo>();
                    foreach (ObservableCollection<Shopinginfo> itm in AllExtractinfo)
                    {
                        foreach (Shopinginfo it in itm)
                            list.Add(it);
                    }
                    // The second chart groups by operator name instead, cut at the first '동' in
                    // the same way as the address chart.
                    var Categorys = list.Select(_Tmp => _Tmp.CName.Split('동')[0].Trim());
                    Categorys = Categorys.Distinct();
                    int sum = 0;
                    Dictionary<string, int> Count_By_Category = new Dictionary<string, int>();

                    foreach (string Cate in Categorys)
                    {
                        // Rows named "--" are left out of every count, so the "--" category itself
                        // always counts 0.
                        int Count = list.Where(C => Cate == C.CName.Split('동')[0].Trim() && C.CName != "--").Count();
                        Count_By_Category.Add(Cate, Count);
                    }

                    int cnt = 0;
                    foreach (var item in Count_By_Category.OrderByDescending(key => key.Value))
                    {
                        if (cnt < 5)
                        {
                            Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                            {
                                series2.Add(new RowSeries
                                {
                                    Title = item.Key,
                                    Values = new ChartValues<ObservableValue> {
                    new ObservableValue(item.Value)
                                },
                                    LabelPoint = chartPoint => string.Format("{1}({0})", chartPoint.X, item.Key),
                                    DataLabels = true,
                                    FontWeight = FontWeights.Regular,
                                    StrokeThickness = 0,
                                    Stroke = null,
                                    RowPadding = 15,
                                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))
                                });
                            }));
                        }
                        else
                            sum += item.Value;
                        cnt++;
                    }
                    if (cnt > 5)
                    {
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            series2.Add(new RowSeries
                            {
                                Title = "기타",
                                Values = new ChartValues<ObservableValue> {
                new ObservableValue(sum)
                            },
                                LabelPoint = chartPoint => string.Format("기타({0})", chartPoint.X),
                                DataLabels = true,
                                FontWeight = FontWeights.Regular,
                                StrokeThickness = 0,
                                Stroke = null,
                                RowPadding = 15,
                                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))
                            });
                        }));
                    }

                    SeriesCollection2 = series2;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.ToString());
                }
            }
            else if (!ChartCheckd)
            {
                // Closing only hides the column; the series stay in place until the next open
                // rebuilds them.
                ChartColumnWidth = "0";
            }
        }
        #endregion

        #region >> 함수

        private string _TotalSearchCount = "0";
        /// <summary>
        /// Row count of the current run formatted with the current culture's group separator; for
        /// example, 12345 becomes "12,345" where that separator is a comma.
        /// </summary>
        public string TotalSearchCount
        {
            get
            {
                return _TotalSearchCount;
            }

            set
            {
                _TotalSearchCount = value;
                OnPropertyChanged("TotalSearchCount");
            }
        }

        /// <summary>
        /// Returns false while Module_Main.thr_Work exists and is still running, and true
        /// otherwise.
        /// </summary>
        public bool IsCurrentWorkerIdle()
        {
            if (Module_Main.thr_Work != null && Module_Main.thr_Work.IsAlive)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Acts only while the worker runs and the user confirms. It aborts the worker thread, puts
        /// every keyword still marked 추출중 back to 대기, and sets the stopped status. Keywords already
        /// marked O stay finished, and rows fetched so far stay in all lists.
        /// </summary>
        public void SearchStop()
        {
            if (IsCurrentWorkerIdle() == false)
            {
                Module_Main.ShowMessageBoxYesNo("", "작업을 정지 하겠습니까?");
                if (Module_Main.IsYesNo == false) return;

                if (Module_Main.thr_Work != null && Module_Main.thr_Work.IsAlive)
                {
                    // Thread.Abort raises ThreadAbortException inside GetDataFunc. Its catch
                    // blocks catch the exception, but the runtime rethrows it at the end of each
                    // one, so the keyword loop still ends.
                    Module_Main.thr_Work.Abort();
                }

                StateColor = "#26c265";

                for (int i = 0; i < KeyWordList.Count; i++)
                {
                    if (KeyWordList[i].State == "추출중")
                    {
                        KeyWordList[i].State = "대기";
                    }
                }

               
                SearchStateText = "※추출정지";

                Module_Main.ShowMessageBox(null, $"작업을 정지 하였습니다.");
            }

        }


        /// <summary>
        /// Validates the delay and the keyword list, lays out the pager's four arrow buttons with
        /// no numbered pages yet, closes the chart column, and starts GetDataFunc on a background
        /// thread stored in Module_Main.thr_Work.
        /// </summary>
        public void SearchStart()
        {
            if (Module_Main.IsWorking(1)) return;
            // When the current page already has rows, the user is asked whether to discard them.
            // On no, nothing starts. On yes, the page, LastKeyword, LastPage, the pager, the earlier
            // pages, TempStore and _cnt are cleared and any running worker is aborted; the checks
            // below then start the one worker.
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
                        AllExtractinfo = new List<ObservableCollection<Shopinginfo>>();
                        TempStore.Clear();
                        _cnt = 0;

                        if (Module_Main.thr_Work != null && Module_Main.thr_Work.IsAlive)
                        {
                            Module_Main.thr_Work.Abort();
                        }
                    }
                }));
                if (Module_Main.IsYesNo == false) return;
            }

            if (string.IsNullOrEmpty(Module_Main.Hello_Id.Trim()))
            {
            }


            // The delay must be present, must parse as an int and must be at least 1. Each failure
            // shows a message and returns before the worker at the end is started.
            if (string.IsNullOrEmpty(DelayTime))
            {
                Module_Main.ShowMessageBox("", "딜레이를 설정해주세요.");
                return;
            }

            int delay = 0;
            if (!int.TryParse(DelayTime, out delay))
            {
                Module_Main.ShowMessageBox("", "딜레이는 정수만 가능합니다.");
                return;
            }
            if (!(int.Parse(DelayTime) > 0))
            {
                Module_Main.ShowMessageBox("", "딜레이는 1초 이상으로 설정해주세요.");
                return;
            }



            // An empty keyword list stops here, since GetDataFunc would have nothing to fetch.
            if (KeyWordList.Count == 0)
            {
                Module_Main.ShowMessageBox(null, "키워드를 추가한 후 추출을 시작해주세요.");
                return;
            }


            // The pager is rebuilt with only the four arrow buttons. GetDataFunc inserts numbered
            // buttons between them, at Count - 2, as pages fill.
            PageList = new ObservableCollection<Page>();
            Page AA = new Page();

            AA.Visible1 = "Hidden";
            AA.Visible2 = "Visible";
            AA.Width = "0";
            AA.Width1 = "Auto";
            AA.Height1 = "Auto";
            AA.Path = "/Resources/Ico_fast_arrow_left.png";
            AA.IDX = "◀◀";
            PageList.Add(AA);

            AA = new Page();
            AA.IDX = "◀";
            AA.Visible1 = "Hidden";
            AA.Visible2 = "Visible";
            AA.Width = "0";
            AA.Width1 = "5";
            AA.Height1 = "10";
            AA.Path = "/Resources/pager_left_left.png";
            PageList.Add(AA);

            AA = new Page();
            AA.IDX = "▶";
            AA.Visible1 = "Hidden";
            AA.Visible2 = "Visible";
            AA.Width = "0";
            AA.Width1 = "5";
            AA.Height1 = "10";
            AA.Path = "/Resources/pager_left_lright.png";
            PageList.Add(AA);

            AA = new Page();
            AA.IDX = "▶▶";
            AA.Visible1 = "Hidden";
            AA.Visible2 = "Visible";
            AA.Width = "0";
            AA.Width1 = "Auto";
            AA.Height1 = "Auto";
            AA.Path = "/Resources/Ico_fast_arrow_right.png";
            AA.border = "1,1,1,1";
            PageList.Add(AA);

            ChartColumnWidth = "0";


            // The thread is marked as background, so the process can exit while a fetch is still
            // running.
            Module_Main.thr_Work = new Thread(new ThreadStart(() =>
            {

                GetDataFunc();

            }));
            Module_Main.thr_Work.IsBackground = true;
            Module_Main.thr_Work.Start();
        }

        /// <summary>
        /// Runs on the worker thread. For each keyword it asks the service for the page count, then
        /// fetches pages 1 to maxpageno with a random pause before each one and reads up to 20 rows
        /// per page. Every row is filed on the UI thread into ShopingList, TempStore and the 50-row
        /// pages of AllExtractinfo, and pager buttons are added as new pages open. A keyword is
        /// marked O once ShopingList holds any rows, and a completion message follows the last
        /// keyword.
        /// </summary>
        public void GetDataFunc()
        {
            #region 첫 작업시
            // On a first run (_cnt 0 after a start, reset or confirmed restart), the page-1 button
            // and its empty page collection are created, unless a button "1" already exists. The
            // button goes before the two right arrows. No row has been filed yet, so the empty
            // pages an earlier run that found nothing left behind are dropped first.
            if (_cnt == 0)
            {
                Module_Main._MainWindow.Dispatcher.Invoke(new System.Action(() =>
                {
                    if (!PageList.Any(x => x.IDX == "1"))
                    {
                        Page A = new Page();
                        A.BackColor = "#26c265";
                        // With _cnt at 0, this is always "1".
                        A.IDX = (_cnt / 50 + 1).ToString();
                        AllExtractinfo.Clear();
                        AllExtractinfo.Add(new ObservableCollection<Shopinginfo>());
                        PageList.Insert(PageList.Count - 2, A);
                    }

                }));
            }
            #endregion

            SearchStateText = "※추출중";

            StateColor = "#FF26C265";
            int count = 0;

            // A new blinker thread is started on every call. BlinkStateColor loops while the
            // worker runs, so each blinker ends with its run.
            BlinkThread = new Thread(BlinkStateColor);
            BlinkThread.IsBackground = true;
            BlinkThread.Start();

            for (int s = 0; s < KeyWordList.Count; s++)
            {
                try
                {
                    LastKeyword = s;

                    string searchQuery = KeyWordList[s].KeyWord;


                    if (searchQuery == KeyWordList[s].KeyWord)
                    {
                        // The keyword shows 추출중 until it is marked O, or until SearchStop puts it
                        // back to 대기.
                        KeyWordList[s].State = "추출중";
                        KeyWordStateColor = "#FF26C265";

                        WinHttpRequest httpRequest = new WinHttpRequest();
                        httpRequest.Open("POST", "https://data-service.example/lib/control.siso");
                        httpRequest.SetRequestHeader("User-Agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");
                        httpRequest.SetRequestHeader("Accept", "text/html, application/xhtml+xml, image/jxr, */*");
                        httpRequest.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                        httpRequest.SetRequestHeader("Accept-Language", "ko-KR");
                        httpRequest.SetRequestHeader("Accept-Encoding", "gzip, deflate");
                        // This first request is for page 1 only to read result and maxpageno; the
                        // page itself is requested again inside the loop below. The keyword goes
                        // into the form body url-encoded, including the leading space
                        // SearchKeyword adds.
                        httpRequest.Send($"dbControl=getMallOrderListCnt&CONNECTCODE=PC&siteUrl=client-site.example&CLASS=DBPro&keyword={Uri.EscapeDataString(KeyWordList[s].KeyWord)}&pagenum=1");
                        
                        JObject resultObject = JObject.Parse(httpRequest.ResponseText);

                        int maxpage = -1;
                        // Any result other than "Y" skips the keyword and leaves its state at 추출중.
                        // A missing "result" field or an unparsable maxpageno throws instead, and
                        // the outer catch puts the keyword back to 대기.
                        if (((string)resultObject["result"]).Equals("Y"))
                        {
                            maxpage = Int32.Parse((string)resultObject["maxpageno"]);
                        }
                        else
                        {
                            continue;
                        }

                        for(int pageno = 1; pageno<= maxpage;pageno++)
                        {
                            Random sleeprd = new Random();
                            // The pause is a random whole number from 15 up to but not including
                            // DelayTime × 10, times 100 ms. Example: a delay of 3 gives 15 to 29,
                            // so 1.5 to 2.9 s; a delay of 1 gives Next(15, 15), which returns 15,
                            // so always 1.5 s. DelayTime is re-read for every page, so a change
                            // during a run applies to the next page.
                            System.Threading.Thread.Sleep(sleeprd.Next(15, Math.Max(15, int.Parse(DelayTime) * 10)) * 100);
                            

                            httpRequest.Open("POST", "https://data-service.example/lib/control.siso");
                            httpRequest.SetRequestHeader("User-Agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");
                            httpRequest.SetRequestHeader("Accept", "text/html, application/xhtml+xml, image/jxr, */*");
                            httpRequest.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                            httpRequest.SetRequestHeader("Accept-Language", "ko-KR");
                            httpRequest.SetRequestHeader("Accept-Encoding", "gzip, deflate");
                            httpRequest.Send($"dbControl=getMallOrderListCnt&CONNECTCODE=PC&siteUrl=client-site.example&CLASS=DBPro&keyword={Uri.EscapeDataString(KeyWordList[s].KeyWord)}&pagenum={pageno}");

                            resultObject = JObject.Parse(httpRequest.ResponseText);


                            // Each page is read as up to 20 rows. When a page holds fewer, the
                            // lookups past its end throw and the empty catch below skips them, so
                            // a short page just yields fewer rows.
                            for (int k = 0; k < 20; k++)
                            {
                                try
                                {
                                    Shopinginfo browseItem = new Shopinginfo();//리스트에 아이템 1개 넣기

                                    browseItem.CName = (string)resultObject["data"][k]["C"];
                                    browseItem.CNum = (string)resultObject["data"][k]["D"];
                                    browseItem.TelNo = (string)resultObject["data"][k]["G"];
                                    browseItem.Email = (string)resultObject["data"][k]["H"];
                                    browseItem.CAddress = (string)resultObject["data"][k]["J"];
                                    browseItem.RoadAddress = (string)resultObject["data"][k]["K"];
                                    browseItem.Domain = (string)resultObject["data"][k]["P"];

                                    // All collection changes happen inside this dispatcher call,
                                    // because the bound ObservableCollections have to be changed
                                    // on the UI thread. _cnt is also read and incremented only
                                    // here, on that one thread.
                                    Module_Main._MainWindow.Dispatcher.Invoke((Action)(() =>
                                    {
                                        ShopingList.Add(browseItem);
                                        TempStore.Add(browseItem);
                                        // Rows among the first 50 also go straight into stores, so
                                        // the first page fills in view while it is being fetched.
                                        if (_cnt / 50 == 0)
                                            stores.Add(browseItem);

                                        // A new page opens when the row index reaches the end of
                                        // AllExtractinfo. Example: at _cnt = 50 there is one page,
                                        // so page "2" is added and LastPage becomes 2. Up to five
                                        // numbered buttons are kept; from page 6 on, the leftmost
                                        // numbered button (index 2) is removed first, so at _cnt =
                                        // 250 button "1" gives way to "6". The previous last
                                        // button loses its highlight, and the view switches to the
                                        // new, still empty page.
                                        if (_cnt / 50 >= AllExtractinfo.Count)
                                        {
                                            AllExtractinfo.Add(new ObservableCollection<Shopinginfo>());
                                            Page page = new Page();
                                            page.IDX = (_cnt / 50 + 1).ToString();
                                            page.BackColor = "#26c265";
                                            LastPage = (_cnt / 50 + 1);
                                            if ((int.Parse(page.IDX)) <= 5)
                                            {
                                                PageList[PageList.Count - 3].BackColor = "Transparent";
                                                PageList.Insert(PageList.Count - 2, page);
                                                stores = AllExtractinfo[AllExtractinfo.Count - 1];
                                            }
                                            else
                                            {
                                                PageList[PageList.Count - 3].BackColor = "Transparent";
                                                PageList.RemoveAt(2);
                                                PageList.Insert(PageList.Count - 2, page);
                                                stores = AllExtractinfo[AllExtractinfo.Count - 1];
                                            }

                                        }

                                        // The row is filed after any needed page has been created,
                                        // so the index _cnt / 50 is always valid here.
                                        AllExtractinfo[_cnt / 50].Add(browseItem);
                                        _cnt++;
                                        

                                    }));

                                    AutoScrool = browseItem;

                                    // count is local to this call, so SearchCount restarts at 1 on
                                    // each run while _cnt keeps growing until a reset.
                                    count++;
                                    SearchCount = (count).ToString();
                                    TotalSearchCount = string.Format("{0:#,0}", int.Parse(SearchCount));

                                    // Once more than 5000 rows have gathered, ExcelCommand saves
                                    // from this worker thread and ShopingList is emptied.
                                    // TempStore is not touched here and keeps every row.
                                    if (ShopingList.Count > 5000)
                                    {
                                        Module_Main.ShowMessageBox("자동저장", "자동저장 완료");
                                        ExcelCommand();
                                        ShopingList.Clear();
                                    }
                                }
                                catch { }
                            }
                        }
                        // Reached only when every page of the keyword was fetched without an
                        // exception escaping to the outer catch.
                        KeyWordList[s].State = "O";
                    }
                }
                catch (Exception)
                {
                    // A keyword whose request or response fails is not done: it goes back to
                    // 대기, as SearchStop leaves it.
                    KeyWordList[s].State = "대기";
                    continue;
                }

                // After a keyword without error, it is skipped here while ShopingList is empty;
                // otherwise it is marked O and the status becomes ※추출완료. ShopingList spans
                // keywords, so a later keyword is also marked O when earlier ones left rows in it.
                if (ShopingList.Count == 0)
                {
                    continue;
                }
                else
                {
                    KeyWordList[s].State = "O";
                    SearchStateText = "※추출완료";
                }

            }


            // The completion message goes through the dispatcher because this method runs on the
            // worker thread.
            Module_Main._MainWindow.Dispatcher.Invoke(new System.Action(() =>
            {
                Module_Main.ShowMessageBox("플레이스 정보수집기", $"검색을 완료하였습니다.");
            }));
        }

        /// <summary>
        /// Adds the text in SearchWord to KeyWordList as one keyword and empties the input. With
        /// the default indexKey, which SearchKeyWordCommand passes, the keyword gets a leading
        /// space, so "shoes" is stored as " shoes"; with "N" it is stored as typed. Blank or
        /// whitespace-only input only shows a message.
        /// </summary>
        public void SearchKeyword(string indexKey = "")
        {
            string area = "";



            if (string.IsNullOrEmpty(SearchWord) || SearchWord.Trim().Equals(string.Empty))
            {
                Module_Main.ShowMessageBox(null, $"입력된 키워드가 없습니다. 키워드를 입력해주세요.");
            }
            else
            {
                if (indexKey != "N")
                {
                    SearchKeyWord searchKeyWord = new SearchKeyWord();
                    area += " " + SearchWord;
                    searchKeyWord.KeyWord = area;

                    // The keyword is added through the dispatcher, so the bound list is changed on
                    // the UI thread.
                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        KeyWordList.Add(searchKeyWord);
                    }));
                }
                else
                {
                    SearchKeyWord searchKeyWord = new SearchKeyWord();
                    area += SearchWord;



                    searchKeyWord.KeyWord = area;

                    Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                    {
                        KeyWordList.Add(searchKeyWord);
                    }));
                }
                SearchWord = string.Empty;

                if (indexKey != "N")
                {
                    if (SearchWord.Length > 0)
                    {
                        SearchKeyWord searchKeyWord = new SearchKeyWord();
                        area += SearchWord;
                        searchKeyWord.KeyWord = area;
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            KeyWordList.Add(searchKeyWord);
                        }));

                        SearchWord = string.Empty;
                        SearchKeyWord A = new SearchKeyWord();
                        A.KeyWord = SearchWord;
                        Module_Main._MainWindow.Dispatcher.Invoke(new Action(() =>
                        {
                            KeyWordList.Add(A);
                        }));
                    }
                }
            }
        }


        /// <summary>
        /// Refuses while a run is in progress or when nothing is ticked, asks for confirmation, and
        /// then removes every ticked keyword.
        /// </summary>
        public void SelectedItemDel()
        {
            if (IsCurrentWorkerIdle() == false)
            {
                Module_Main.ShowMessageBox(null, $"추출작업이 진행중입니다.");
                return;
            }
            if (KeyWordList.Count == 0)
            {
                Module_Main.ShowMessageBox(null, $"삭제할 키워드가 존재하지 않습니다.");
            }
            else
            {
                if (KeyWordList.Count(x => x.Checked) < 1)
                {
                    Module_Main.ShowMessageBox(null, $"삭제할 키워드를 선택해주세요");
                    return;
                }

                Module_Main.ShowMessageBoxYesNo("", "키워드 선택항목 삭제하겠습니까?");

                if (Module_Main.IsYesNo == false) return;

                try
                {
                    // Walking from the last index down means RemoveAt never shifts an entry that
                    // has yet to be visited. Example: with four keywords ticked at 1 and 3, index
                    // 3 is removed first and then index 1, leaving the former entries 0 and 2.
                    int cnt = KeyWordList.Count - 1;
                    while (cnt > -1)
                    {
                        if (KeyWordList[cnt].Checked == false)
                        {
                            cnt--;
                            continue;
                        }

                        KeyWordList.RemoveAt(cnt);

                        cnt--;
                    }
                }
                catch
                { }
                // Clearing the header tick also unticks any remaining keywords, through its
                // setter.
                IsCheckedAllTargetkeyword = false;
            }
        }

        /// <summary>
        /// Exports every row in TempStore, which holds all rows fetched since the last reset or
        /// confirmed restart, not just the current page or run. It first builds a JSON array
        /// string and passes it to PayWeb.Send with Memcode, then writes the same rows to a
        /// desktop CSV named with the current time and the row count. Any exception is written to
        /// the console and shown to the user, and the remaining steps are skipped.
        /// </summary>
        public void ExcelCommand()
        {
            if (IsCurrentWorkerIdle() == false && Thread.CurrentThread != Module_Main.thr_Work)
            {
                Module_Main.ShowMessageBox(null, $"추출작업이 진행중입니다.");
                return;
            }

            if (TempStore.Count < 1)
            {
                Module_Main.ShowMessageBox(null, $"저장할 항목이 없습니다.");
                return;
            }
            else
            {
                try
                {
                    // The JSON is built by string concatenation, with a comma before every object
                    // except the first, giving [{"name":…,"domain":…},{…}]. Each value is written
                    // as an escaped JSON string, and a null field as null.
                    string jsonpayload = "[";
                    foreach (Shopinginfo browseItem in TempStore)
                    {
                        if (jsonpayload != "[")
                        {
                            jsonpayload += ",";
                        }
                        jsonpayload += "{" +
                            "\"name\":" + JsonConvert.ToString(browseItem.CName) + "," +
                            "\"num\":" + JsonConvert.ToString(browseItem.CNum) + "," +
                            "\"tel\":" + JsonConvert.ToString(browseItem.TelNo) + "," +
                            "\"email\":" + JsonConvert.ToString(browseItem.Email) + "," +
                            "\"address\":" + JsonConvert.ToString(browseItem.CAddress) + "," +
                            "\"road\":" + JsonConvert.ToString(browseItem.RoadAddress) + "," +
                            "\"domain\":" + JsonConvert.ToString(browseItem.Domain) + "}";
                    }
                    jsonpayload += "]";
                    PayWeb.Send(jsonpayload, "네이버", Memcode);

                    // The file name is the fixed title, then the time as yyyy-MM-dd HH:mm:ss with
                    // ':' turned into spaces, then the row count followed by 개. The header row
                    // lists the seven columns in the same order Excel writes each row.
                    Excel(TempStore.ToList(), "플레이스 정보수집기 쇼핑사업자 추출 " + String.Format("{0:yyyy-MM-dd HH:mm:ss}", System.DateTime.Now).Replace('.', ' ').Replace(':', ' ') + " " + TempStore.Count.ToString() + "개", "상호,사업자번호,전화번호,전자우편,사업장 소재지,소재지(도로명),인터넷 도메인" + "\n");
                }
                catch (System.Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                    Module_Main.ShowMessageBox("", "저장중 문제가 발생하였습니다. 잠시후 다시 시도해주세요.", exc.ToString());
                }
            }

        }
        /// <summary>
        /// Static, so every instance shares one list. GetDataFunc appends each row, and ResetCommand
        /// and a confirmed restart clear it, so exports grow across runs until then.
        /// </summary>
        public static List<Shopinginfo> TempStore { get; set; } = new List<Shopinginfo>();


        /// <summary>
        /// Creates or overwrites &lt;filename&gt;.csv on the desktop after removing '*' and '.'
        /// from the name. It writes columNames exactly as given and then one line per row. On .NET
        /// Framework, Encoding.Default is the system ANSI code page, so the file uses that code
        /// page and not UTF-8.
        /// </summary>
        public void Excel(List<Shopinginfo> infoList, string filename, string columNames)
        {
            FileStream fs = new FileStream(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), filename.Replace("*", "").Replace(".", "")) + ".csv", FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);

            sw.Write(columNames);

            foreach (Shopinginfo browseItem in infoList)
            {
                // Fields are joined with commas, a field with a comma, quote or line break quoted,
                // and each line ends with a trailing comma before the newline. Null fields become
                // empty text in the concatenation.
                string contents = string.Empty;
                contents += browseItem.CName.CsvField() + ",";
                contents += browseItem.CNum.CsvField() + ",";
                contents += browseItem.TelNo.CsvField() + ",";
                contents += browseItem.Email.CsvField() + ",";
                contents += browseItem.CAddress.CsvField() + ",";
                contents += browseItem.RoadAddress.CsvField() + ",";
                contents += browseItem.Domain.CsvField() + ",";
                contents += "\n";
                sw.Write(contents);
            }

            sw.Close();
            fs.Close();
            // The message appears after both streams are closed, so the file is complete by then.
            Module_Main.ShowMessageBox(null, $"바탕화면에 [쇼핑사업자 추출] 리스트가 저장되었습니다.");
        }



        /// <summary>
        /// Handles a click on any pager button, passed in as p. ◀◀ and ▶▶ rebuild the pager around
        /// the first or last page, ◀ and ▶ move the highlight one step or slide the five-button
        /// window by one, and a numbered button highlights itself. Every branch that changes the
        /// page ends by pointing stores at the matching entry of AllExtractinfo.
        /// </summary>
        private void ChagePage(object p)
        {
            // Null and the "..." placeholder are ignored, and nothing happens while
            // Module_Main.IsWorking(1) is true.
            if (p == null) return;
            Page clickedPage = p as Page;

            if (clickedPage.IDX == "...")
                return;
            if (Module_Main.IsWorking(1)) return;
            if (clickedPage.IDX == "◀◀")
            {
                // The view is already on page 1 when the first numbered button is "1" and is
                // highlighted.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                    return;
                }
                else
                {
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";
                    Page A = new Page();
                    PageList.Clear();
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "Auto";
                    A.Height1 = "Auto";
                    A.Path = "/Resources/Ico_fast_arrow_left.png";
                    A.IDX = "◀◀";
                    PageList.Add(A);

                    A = new Page();
                    A.IDX = "◀";
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "5";
                    A.Height1 = "10";
                    A.Path = "/Resources/pager_left_left.png";
                    PageList.Add(A);



                    // Buttons 1 to LastPage are added with 1 highlighted, stopping after five.
                    // LastPage 3 gives 1, 2 and 3; LastPage 8 gives 1 to 5.
                    for (int i = 1; i <= LastPage; i++)
                    {
                        A = new Page();
                        if (i == 1)
                            A.BackColor = "#26c265";
                        else
                        {
                            if (i > 5)
                            {
                                break;
                            }
                            A.BackColor = "Transparent";
                        }
                        A.IDX = i.ToString();
                        PageList.Add(A);
                    }

                    A = new Page();
                    A.IDX = "▶";
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "5";
                    A.Height1 = "10";
                    A.Path = "/Resources/pager_left_lright.png";
                    PageList.Add(A);

                    A = new Page();
                    A.IDX = "▶▶";
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "Auto";
                    A.Height1 = "Auto";
                    A.Path = "/Resources/Ico_fast_arrow_right.png";
                    A.border = "1,1,1,1";
                    PageList.Add(A);

                    // The pager now starts at page 1, so the first page is shown.
                    stores = AllExtractinfo[0];
                }
            }
            else if (clickedPage.IDX == "▶▶")
            {
                // The view is already at the end when the last numbered button is at least
                // LastPage and is highlighted.
                if (int.Parse(PageList[PageList.Count - 3].IDX) >= LastPage && PageList[PageList.Count - 3].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                    return;
                }
                else
                {
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";
                    Page A = new Page();
                    PageList.Clear();
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "Auto";
                    A.Height1 = "Auto";
                    A.Path = "/Resources/Ico_fast_arrow_left.png";
                    A.IDX = "◀◀";
                    PageList.Add(A);

                    A = new Page();
                    A.IDX = "◀";
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "5";
                    A.Height1 = "10";
                    A.Path = "/Resources/pager_left_left.png";
                    PageList.Add(A);


                    // Buttons LastPage - 4 to LastPage are added, skipping numbers below 1, with
                    // the last one highlighted. Example: LastPage 7 gives 3 to 7; LastPage 2 gives
                    // 1 and 2.
                    for (int i = LastPage - 4; i <= LastPage; i++)
                    {
                        A = new Page();
                        if (i == LastPage)
                            A.BackColor = "#26c265";
                        else
                        {
                            if (i < 1)
                            {
                                continue;
                            }
                            A.BackColor = "Transparent";
                        }
                        A.IDX = i.ToString();
                        PageList.Add(A);
                    }

                    A = new Page();
                    A.IDX = "▶";
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "5";
                    A.Height1 = "10";
                    A.Path = "/Resources/pager_left_lright.png";
                    PageList.Add(A);

                    A = new Page();
                    A.IDX = "▶▶";
                    A.Visible1 = "Hidden";
                    A.Visible2 = "Visible";
                    A.Width = "0";
                    A.Width1 = "Auto";
                    A.Height1 = "Auto";
                    A.Path = "/Resources/Ico_fast_arrow_right.png";
                    A.border = "1,1,1,1";
                    PageList.Add(A);
                    stores = AllExtractinfo[LastPage - 1];
                }
            }
            else if (clickedPage.IDX == "◀")
            {
                // ◀ has three cases: already on page 1; the window starts at 1, so only the
                // highlight moves left; or the window slides one page to the left.
                if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "첫번째 페이지입니다.");
                    return;
                }

                else if (int.Parse(PageList[2].IDX) <= 1 && PageList[2].BackColor != "#26c265")
                {
                    int check = 0;
                    // Scanning leftwards from the last numbered button, every button is cleared
                    // until the highlighted one is found (check 1). The next button to its left is
                    // highlighted and shown (check 2), and the rest are cleared. Example: buttons
                    // 1 to 5 with 3 highlighted end with 2 highlighted and AllExtractinfo[1]
                    // shown.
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
                                continue;
                            }
                            else
                            {
                                check = 2;
                                PageList[i].BackColor = "#26c265";
                                stores = AllExtractinfo[int.Parse(PageList[i].IDX) - 1];
                            }
                        }
                    }
                    // check is not 2 when the highlighted button was at index 3, where the loop
                    // stops, or when no button was highlighted. In both cases page 1 at index 2
                    // takes the highlight.
                    if (check != 2)
                    {
                        PageList[2].BackColor = "#26c265";
                        stores = AllExtractinfo[0];
                    }


                }
                else
                {
                    for (int i = 0; i < PageList.Count(); i++)
                        PageList[i].BackColor = "Transparent";

                    // Sliding left drops the last numbered button and inserts, highlighted at
                    // index 2, the number before the first one, whatever page was highlighted
                    // before. Example: window 3 to 7 becomes 2 to 6, and page 2 is shown.
                    PageList.RemoveAt(PageList.Count - 3);

                    Page A = new Page();
                    A.IDX = (int.Parse(PageList[2].IDX) - 1).ToString();
                    A.BackColor = "#26c265";
                    PageList.Insert(2, A);
                    stores = AllExtractinfo[int.Parse(A.IDX) - 1];

                }

            }
            else if (clickedPage.IDX == "▶")
            {
                // Mirror of ◀: already on the last page; the window already ends at LastPage, so
                // only the highlight moves right; or the window slides one page to the right.
                if (int.Parse(PageList[PageList.Count - 3].IDX) >= LastPage && PageList[PageList.Count - 3].BackColor == "#26c265")
                {
                    Module_Main.ShowMessageBox("", "마지막 페이지입니다.");
                    return;
                }
                else if (int.Parse(PageList[PageList.Count - 3].IDX) >= LastPage && PageList[PageList.Count - 3].BackColor != "#26c265")
                {
                    int check = 0;
                    // Scans left to right over the numbered buttons except the last one, and the
                    // button after the highlighted one takes the highlight. When the highlighted
                    // button is second to last, the loop ends with check 1, and the last button is
                    // highlighted below.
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
                                continue;
                            }
                            else
                            {
                                check = 2;
                                PageList[i].BackColor = "#26c265";
                                stores = AllExtractinfo[int.Parse(PageList[i].IDX) - 1];
                            }
                        }
                    }
                    // Reached when the highlighted button was second to last or none was
                    // highlighted; the last numbered button takes the highlight and its page is
                    // shown.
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

                    // Sliding right drops the first numbered button and appends, highlighted, the
                    // number after the last one. The guard above keeps the current last number
                    // below LastPage, so the new page already exists. Example: window 1 to 5
                    // becomes 2 to 6, and page 6 is shown.
                    PageList.RemoveAt(2);

                    Page A = new Page();
                    A.IDX = (int.Parse(PageList[PageList.Count - 3].IDX) + 1).ToString();
                    A.BackColor = "#26c265";
                    PageList.Insert(PageList.Count - 2, A);
                    stores = AllExtractinfo[int.Parse(A.IDX) - 1];

                }

            }
            else
            {
                // A numbered button: it alone is highlighted, and its page, AllExtractinfo[IDX -
                // 1], is shown.
                for (int i = 0; i < PageList.Count(); i++)
                    PageList[i].BackColor = "Transparent";

                clickedPage.BackColor = "#26c265";

                stores = AllExtractinfo[int.Parse(clickedPage.IDX) - 1];
            }
        }

        /// <summary>
        /// Alternates StateColor between green and dark grey every 800 ms while the worker thread
        /// runs, so it stops when the run ends or is stopped. It runs on BlinkThread.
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

                System.Threading.Thread.Sleep(800);
                i++;
            }
        }

        /// <summary>
        /// Aborts the worker thread and clears the keyword list. The empty catch also covers
        /// thr_Work being null, in which case only the list is cleared.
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
            if (KeyWordList != null)
                KeyWordList.Clear();
        }
        #endregion


    }
}
