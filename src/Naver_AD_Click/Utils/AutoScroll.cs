using System.Windows;
using System.Windows.Controls;

namespace Naver_AD_Click.Utils
{
    /// <summary>
    /// 목록에 붙여 두면 바인딩한 항목이 바뀔 때마다 그 항목까지 스크롤한다 (추출 중 새 행, AutoScrool).
    /// </summary>
    public static class AutoScroll
    {
        public static readonly DependencyProperty ItemProperty = DependencyProperty.RegisterAttached(
            "Item", typeof(object), typeof(AutoScroll), new PropertyMetadata(null, (d, e) =>
            {
                if (e.NewValue != null)
                    ((ListBox)d).ScrollIntoView(e.NewValue);
            }));

        public static object GetItem(DependencyObject obj)
        {
            return obj.GetValue(ItemProperty);
        }

        public static void SetItem(DependencyObject obj, object value)
        {
            obj.SetValue(ItemProperty, value);
        }
    }
}
