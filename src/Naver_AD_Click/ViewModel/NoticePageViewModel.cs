/*
 * Runs the notice board page. Init shows a loading indicator and starts a background thread. That
 * thread fetches the board items through ApiHelper, replaces NoticeList, and hides the indicator
 * again. Clicking a row flips that item's Select flag. Column widths are strings bound to the
 * grid. WindowMaximMize rescales them in proportion to the window width when the window is
 * maximized, and restores the fixed defaults otherwise.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Naver_AD_Click.Helper;
using Naver_AD_Click.Model;

namespace Naver_AD_Click.ViewModel
{
    public class NoticePageViewModel : ObservableObject, IPageViewModel
    {
        MainWindowViewModel MainWindowModel;

        #region 프로퍼티

        public string Name
        {
            get
            {
                return "NoticeViewModel";
            }
        }

        /// <summary>
        /// A new thread is created on every Init call. This field only keeps the latest one.
        /// </summary>
        private Thread LoadWorker = null;

        string _searchNoticeText = String.Empty;
        public string searchNoticeText
        {
            get
            {
                return _searchNoticeText;
            }
            set
            {
                _searchNoticeText = value;
                OnPropertyChanged("searchNoticeText");
            }
        }
        /// <summary>
        /// Either "Visible" or "Hidden". Init sets "Visible", and the loader thread sets "Hidden"
        /// when it finishes.
        /// </summary>
        string _IsLoadVisible = "Hidden";
        public string IsLoadVisible
        {
            get { return _IsLoadVisible; }
            set
            {
                _IsLoadVisible = (value);
                OnPropertyChanged("IsLoadVisible");
            }
        }

        #endregion
        #region 커맨드 이벤트

        ICommand _SearchNoticeCommand;
        public ICommand SearchNoticeCommand
        {
            get
            {
                if (_SearchNoticeCommand == null)
                {
                    _SearchNoticeCommand = new RelayCommand(param => this.SearchNotice());
                }
                return _SearchNoticeCommand;
            }
        }

        ICommand _ClickCommand;
        public ICommand ClickCommand
        {
            get
            {
                if (_ClickCommand == null)
                {
                    _ClickCommand = new RelayCommand(param => this.Click(param));
                }
                return _ClickCommand;
            }
        }

        #endregion
        #region 그리드 컨트롤 Width
        /// <summary>
        /// Default widths (400/150/150/150, 850 in total) are the same values WindowMaximMize
        /// restores when the window is not maximized.
        /// </summary>
        string _NameW = "400";
        public string NameW
        {
            get { return _NameW; }
            set
            {
                _NameW = value;
                OnPropertyChanged("NameW");
            }
        }
        string _HitsW = "150";
        public string HitsW
        {
            get { return _HitsW; }
            set
            {
                _HitsW = value;
                OnPropertyChanged("HitsW");
            }
        }
        string _RegW = "150";
        public string RegW
        {
            get { return _RegW; }
            set
            {
                _RegW = value;
                OnPropertyChanged("RegW");
            }
        }
        string _GoW = "150";
        public string GoW
        {
            get { return _GoW; }
            set
            {
                _GoW = value;
                OnPropertyChanged("GoW");
            }
        }
        #endregion
        ObservableCollection<BoardItemData> _NoticeList = new ObservableCollection<BoardItemData>();

        public NoticePageViewModel(MainWindowViewModel mainWindowModel)
        {
            this.MainWindowModel = mainWindowModel;
        }
        //그리드에서 공지사항 리스트 클릭시
        private void Click(object param)
        {
            // A null parameter does nothing. Otherwise the parameter is treated as the clicked
            // BoardItemData row.
            if (param == null) return;
            BoardItemData boardItem = param as BoardItemData;

            try
            {

            }
            catch { }
            // Toggles rather than sets, so clicking the same row twice returns it to its first
            // state.
            boardItem.Select = !boardItem.Select;
        }

        //공지사항 리스트 뷰
        public ObservableCollection<BoardItemData> NoticeList
        {
            get
            {
                return _NoticeList;
            }
            set
            {
                _NoticeList = value;
                OnPropertyChanged("NoticeList");
            }
        }

        //제목에 검색어가 들어간 공지사항만 보인다 (검색어가 비면 전부)
        public void SearchNotice()
        {
            var allNotices = ApiHelper.GetBoardItemDataList().resultData as ObservableCollection<BoardItemData>;
            NoticeList = new ObservableCollection<BoardItemData>(allNotices.Where(notice => notice.Title.Contains(searchNoticeText)));
        }

        //init
        public void Init()
        {
            IsLoadVisible = "Visible";
            // The fetch runs off the UI thread so the page stays responsive while
            // ApiHelper.GetBoardItemDataList waits on the network.
            LoadWorker = new Thread(() =>
            {
                RepData repData = ApiHelper.GetBoardItemDataList();
                // resultData is cast with 'as', so NoticeList becomes null if the result is not an
                // ObservableCollection<BoardItemData>. Assigning the property raises NoticeList so
                // the grid rebinds.
                NoticeList = repData.resultData as ObservableCollection<BoardItemData>;
                IsLoadVisible = "Hidden";
            });
            // As a background thread, the loader does not keep the process alive at shutdown.
            LoadWorker.IsBackground = true;
            LoadWorker.ApartmentState = ApartmentState.STA;
            LoadWorker.Start();
        }

        /// <summary>
        /// Scales width W1 against a 900-pixel reference to the available width W2. Example: W1
        /// "150" and W2 "1200" give 150 / 900 * 1200 = "200". Both inputs must parse as doubles, or
        /// Double.Parse throws.
        /// </summary>
        public string CalcWidth(string W1, string W2)
        {
            string WidthResult = String.Empty;
            Double Width1 = Double.Parse(W1) / 900;
            WidthResult = ((Double.Parse(W2) * Width1)).ToString();

            return WidthResult;
        }

        public void WindowMaximMize(Window mainWindow)
        {
            string TempW, HW, AW;

            // When maximized, 168 pixels are reserved and the rest is shared among the columns.
            // Each new width comes from the column's current width, so the result depends on the
            // values already in place.
            if (mainWindow.WindowState == System.Windows.WindowState.Maximized)
            {
                TempW = (mainWindow.ActualWidth - 168).ToString();
                // RegW is scaled once, and that result is copied to HitsW and GoW. This works
                // because all three share the same width.
                RegW = AW = CalcWidth(RegW, TempW);
                HitsW = HW = AW;
                GoW = HW;
                NameW= this.CalcWidth(NameW, TempW);
            }
            else
            {
                // When not maximized, the fixed default widths are restored, which undoes any
                // earlier scaling.
                RegW = AW = "150";
                HitsW = HW = AW;
                GoW = HW;
                NameW = "400";
            }

        }
            
    }
}
