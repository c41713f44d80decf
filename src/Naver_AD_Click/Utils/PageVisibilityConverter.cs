/*
 * Compares the string forms of value and parameter, so an int VisibleIDX of 2 matches a XAML
 * parameter "2" and shows the page, while "3" collapses it; the binding is one-way, and
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Naver_AD_Click.Utils
{
    /// <summary>
    /// VisibleIDX가 ConverterParameter의 페이지 번호와 같을 때만 Visible을 돌려준다.
    /// </summary>
    public class PageVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString() == parameter.ToString() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
