/*
 * One extracted business held as nine plain string properties; none raises change notification, so
 * a bound view shows only the values present when it reads the row.
 */
namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 추출된 쇼핑 사업자 한 건.
    /// </summary>
    public class Shopinginfo
    {
        public string CName { get; set; }
        public string CNum { get; set; }
        public string TelNo { get; set; }
        public string Email { get; set; }
        public string CAddress { get; set; }
        public string RoadAddress { get; set; }
        public string Domain { get; set; }
        public string Category { get; set; }
        public string RegDate { get; set; }
    }
}
