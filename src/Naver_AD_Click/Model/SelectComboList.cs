namespace Naver_AD_Click.Model
{
    /// <summary>
    /// 시, 구, 동 콤보박스의 항목.
    /// </summary>
    public class SelectCityComboList
    {
    }

    public class SelectProvinceComboList
    {
    }

    public class SelectDongComboList
    {
    }
}
