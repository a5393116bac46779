namespace Intel.SBA.Utils
{
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Boolean to resize mode for window.
    /// </summary>
    public class BoolResizeModeConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The convert.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-bool value, null included, falls back to NoResize, so an unset or mistyped
            // binding leaves the window fixed in size.
            if (!(value is bool))
            {
                return ResizeMode.NoResize;
            }

            bool resize = (bool)value;

            return resize ? ResizeMode.CanResize : ResizeMode.NoResize;
        }

        /// <summary>
        /// The convert back.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="targetType">
        /// The target type.
        /// </param>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <param name="culture">
        /// The culture.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way. Writing back always yields false, whatever resize mode
            // the window holds.
            return false;
        }
        #endregion
    }
}
