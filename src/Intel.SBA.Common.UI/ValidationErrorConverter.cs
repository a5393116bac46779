namespace Intel.SBA.Common.UI
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Display the first validation error
    /// </summary>
    [ValueConversion(typeof(ReadOnlyObservableCollection<ValidationError>), typeof(string))]
    public class ValidationErrorConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Expects the Validation.Errors collection. Null or any other type is treated as having no
        /// errors.
        /// </summary>
        public object Convert(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            // To extract the validation errors, 
            // cast the 'value' argument to a 
            // ReadOnlyObservableCollection<ValidationError>
            var errors =
                value as ReadOnlyObservableCollection<ValidationError>;

            // If there are no validation errors in the 
            // ReadOnlyObservableCollection<ValidationError> collection,
            // instruct the binding system to not update the 
            // target property.
            if (errors == null || errors.Count == 0)
            {
                return Binding.DoNothing;
            }

            // Only the first error is shown. ErrorContent is an object and need not be a string.
            return errors[0].ErrorContent;
        }

        public object ConvertBack(
            object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: returning UnsetValue leaves the source unchanged.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
