using Naver_AD_Click.Helper;

namespace Naver_AD_Click.Util
{
    public class PayWeb
    {
        /// <summary>
        /// 저장한 행(JSON 배열)을 사이트 이름, 회원 코드와 함께 회원 서비스로 보낸다.
        /// </summary>
        public static void Send(string json, string site, string memcode)
        {
            ApiHelper.Post("/api/rows", new { rows = json, site, memcode });
        }
    }
}
