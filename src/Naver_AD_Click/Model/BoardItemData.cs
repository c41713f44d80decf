using Naver_AD_Click.ViewModel;

namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 공지사항 한 건. Select가 켜진 동안 목록에 내용이 펼쳐진다.
    /// </summary>
    public class BoardItemData : ObservableObject
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public int Hits { get; set; }
        public string RegDate { get; set; }

        bool _Select = false;
        public bool Select
        {
            get { return _Select; }
            set { _Select = value; OnPropertyChanged("Select"); }
        }
    }
}
