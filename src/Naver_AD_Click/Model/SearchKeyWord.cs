/*
 * A keyword row for a bound list: State and Checked raise change notification so their cells
 * refresh when set, while KeyWord does not, so it belongs set before binding.
 */
using Naver_AD_Click.ViewModel;

namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 추출할 키워드. State는 대기, 추출중, O 순으로 바뀐다.
    /// </summary>
    public class SearchKeyWord : ObservableObject
    {
        public string KeyWord { get; set; }

        string _State = "대기";
        public string State
        {
            get { return _State; }
            set { _State = value; OnPropertyChanged("State"); }
        }

        bool _Checked = false;
        public bool Checked
        {
            get { return _Checked; }
            set { _Checked = value; OnPropertyChanged("Checked"); }
        }
    }
}
