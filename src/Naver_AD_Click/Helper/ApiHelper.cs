/*
 * 회원 서비스 호출. 주소는 App.config의 ApiBaseAddress에서 읽고, 요청과 응답은 JSON이다.
 * 메세지를 띄우는 호출만 Module_Main을 쓴다.
 */
using System.Collections.ObjectModel;
using System.Configuration;
using System.Net;
using System.Text;
using Naver_AD_Click.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Naver_AD_Click.Helper
{
    /// <summary>
    /// Every call runs synchronously through Post and blocks the caller until the service answers;
    /// several also store reply fields in Module_Main or LoginMember.
    /// </summary>
    public static class ApiHelper
    {
        /// <summary>
        /// Appends path to the ApiBaseAddress setting, sends body as UTF-8 JSON and parses the
        /// reply into a JToken; network, HTTP and parse errors are not caught and reach the caller.
        /// </summary>
        internal static JToken Post(string path, object body)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                return JToken.Parse(client.UploadString(ConfigurationManager.AppSettings["ApiBaseAddress"] + path, JsonConvert.SerializeObject(body)));
            }
        }

        static void ShowMessage(JToken answer)
        {
            Module_Main.ShowMessageBox("", (string)answer["message"]);
        }

        //아이디, 비밀번호 확인
        public static bool UserLogin(string id, string pw)
        {
            // The explicit bool cast fails unless the reply carries a boolean result field.
            return (bool)Post("/api/login", new { id, pw })["result"];
        }

        //회원 정보와 이용기간
        public static RepData LoginCHK(string id, string pw)
        {
            JToken answer = Post("/api/member", new { id, pw });
            // On a false result nothing is stored and null is returned; on success the dates, the
            // first-login flag and the member code are saved, and resultData holds a new, empty
            // MyInfo.
            if (!(bool)answer["result"]) return null;

            Module_Main.StartDateTime = (string)answer["startDate"];
            Module_Main.EndDateTime = (string)answer["endDate"];
            Module_Main.IsFirst = (bool)answer["isFirst"];
            LoginMember.Memcode = (string)answer["memcode"];
            return new RepData { resultData = new MyInfo() };
        }

        //결제 여부, 월 이용료, 입금 계좌
        public static void PayCheck()
        {
            // Sends the member code that LoginCHK stored, so this call belongs after a successful
            // LoginCHK.
            JToken answer = Post("/api/pay", new { memcode = LoginMember.Memcode });
            Module_Main.IsPay = (bool)answer["isPay"];
            Module_Main.Product_Price = (string)answer["price"];
            Module_Main.bankInformation = answer["bank"].ToObject<BankInformation>();
        }

        public static RepData GetBoardItemDataList()
        {
            // The reply must be a JSON array whose objects map onto BoardItemData.
            return new RepData { resultData = Post("/api/notices", new { }).ToObject<ObservableCollection<BoardItemData>>() };
        }

        //무통장 입금 신청
        public static void BankPay(int months, int price)
        {
            // The reply's message is shown whatever the outcome.
            ShowMessage(Post("/api/bankpay", new { memcode = LoginMember.Memcode, months, price }));
        }

        public static bool ConfirmJoin(string id, string pwd, string pwdConfirm, string name, string phone, string email)
        {
            JToken answer = Post("/api/join", new { id, pwd, pwdConfirm, name, phone, email });
            // Only a failed join shows the reply message; success is left to the caller.
            if (!(bool)answer["result"]) ShowMessage(answer);
            return (bool)answer["result"];
        }

        //이름과 이메일이 맞는 회원의 아이디를 알려주는 메세지
        public static string FindAccount(string name, string email)
        {
            return (string)Post("/api/findaccount", new { name, email })["message"];
        }

        //휴대폰으로 보낸 인증번호
        public static string CertPhone(string phone)
        {
            return (string)Post("/api/certphone", new { phone })["code"];
        }

        public static RepData CheckedID(string id)
        {
            return Checked("/api/checkid", new { id });
        }

        public static RepData CheckedEmail(string email)
        {
            return Checked("/api/checkemail", new { email });
        }

        //resultData는 사용할 수 있으면 true
        static RepData Checked(string path, object body)
        {
            // The message is shown on success and failure alike, for both the ID and the email
            // checks.
            JToken answer = Post(path, body);
            ShowMessage(answer);
            return new RepData { resultData = (bool)answer["result"] };
        }
    }
}
