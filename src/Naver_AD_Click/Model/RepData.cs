namespace Naver_AD_Click.Model
{
    /// <summary>
    /// ApiHelper의 응답. resultData에 호출마다 다른 결과가 담긴다.
    /// </summary>
    public class RepData
    {
        public object resultData { get; set; }
    }
}
