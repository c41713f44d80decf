/*
 * Merges several bound booleans into one three-state checkbox value and, in reverse, copies the
 * checkbox state to every bound source, as a WPF multi-value converter.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Naver_AD_Click.Utils
{
    public class CheckBoxConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool checkbox1Val = values.Contains(true);
            bool checkbox2Val = values.Contains(false);

            // Mixed values give null, the indeterminate state: {true,false} yields null,
            // {true,true} yields true, and an array with no true value, even an empty one, yields
            // false.
            if (checkbox1Val && checkbox2Val)
            {
                return null;
            }
            else if (checkbox1Val)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            int length = targetTypes.Length;

            object[] objArray = new object[length];

            // Each target receives the same value, so checking the box checks every source.
            if ((bool)value)
            {
                for (int i = 0; i < length; i++)
                {
                    objArray[i] = true;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    objArray[i] = false;
                }
            }
            return objArray;
        }
    }
}
