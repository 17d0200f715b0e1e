using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NorsaLix.Views.Converters
{
    public class IsNotZeroConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value to converter </param>
        /// <param name="targetType">The type to convert</param>
        /// <param name="parameter">An optional parameter to be used in the converter logic</param>
        /// <param name="culture">The culture to be used in the converter logic</param>
        /// <returns>True if the passed value is a number != 0</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is compared with a default instance of its own type, which is zero for
            // that type, so a boxed 0L and 0.0 both count as zero. Null, decimal and any
            // non-numeric value give false.
            return IsNumber(value) && !value.Equals(Activator.CreateInstance(value.GetType()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Only these built-in integer and floating types count as numbers. The zero check depends
        /// on the type having a parameterless default.
        /// </summary>
        private static bool IsNumber(object value)
        {
            return value is int
                || value is float
                || value is double
                || value is long
                || value is short
                || value is byte
                || value is sbyte
                || value is ushort
                || value is uint
                || value is ulong;

        }
    }
}
