using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;

namespace Intel.SBA.Common.UI
{
    /// <summary>
    /// enum conversion for radio buttons.
    /// </summary>       
    public class EnumConverter : IValueConverter
    {
        /// <summary>        
        /// Convert from object to bool.
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True when the bound value equals this button's parameter.
            return value.Equals(parameter);
        }

        /// <summary>
        /// Convert from bool to object.
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An unchecked button returns DoNothing, so only the newly checked button writes its
            // parameter to the source.
            if ((bool)value) return parameter;
            return Binding.DoNothing;
        }
    }
}
