/*
 * One-way binding converter that turns any non-null value into the size 16 and null into 0,
 * ignoring the target type, parameter and culture.
 */
using System;
using System.Windows.Data;

namespace Intel.SBA.Common.UI
{
    public class SizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                return 16;
            }
            
             return 0;
           
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
