using Naver_AD_Click.ViewModel;

namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 페이저 버튼 하나. 번호 버튼은 IDX를 글자로 보이고, 화살표 버튼은 Visible2로 Path 이미지를 보인다.
    /// </summary>
    public class Page : ObservableObject
    {
        public string IDX { get; set; }
        public string Visible1 { get; set; } = "Visible";
        public string Visible2 { get; set; } = "Collapsed";
        public string Width { get; set; } = "Auto";
        public string Width1 { get; set; } = "0";
        public string Height1 { get; set; } = "0";
        public string Path { get; set; }
        public string border { get; set; } = "1,1,0,1";

        string _BackColor = "Transparent";
        public string BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; OnPropertyChanged("BackColor"); }
        }
    }
}
