namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 무통장 입금 계좌. ApiHelper.PayCheck가 채운다.
    /// </summary>
    public class BankInformation
    {
        public string bank_name { get; set; } = string.Empty;
        public string account_number { get; set; } = string.Empty;
        public string account_holder { get; set; } = string.Empty;
    }
}
