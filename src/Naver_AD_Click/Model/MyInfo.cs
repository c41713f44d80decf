namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 로그인한 회원 정보. ApiHelper.LoginCHK가 만들어 Module_Main.MyInfo에 둔다.
    /// </summary>
    public class MyInfo
    {
    }
}
