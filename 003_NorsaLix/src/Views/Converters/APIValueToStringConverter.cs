using Microsoft.Maui.Controls;
using System;
using System.Globalization;
using System.Reflection;

namespace NorsaLix.Views.Converters;

/// <summary>
/// Turns a server code into a label by reading the static non-public property of T whose name
/// equals the code. Generated resource classes expose their strings as such properties.
/// </summary>
public abstract class APIValueToStringConverter<T> : IValueConverter
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    /// <param name="value">The value to convert.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
    /// <param name="culture">The culture to be used in the converter logic.</param>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null or non-string values show an empty label.
        string val = value as string;
        if (val == null)
        {
            return string.Empty;
        }

        // The lookup is case-sensitive, so the code must match the property name exactly.
        PropertyInfo property = typeof(T).GetProperty(val, BindingFlags.Static | BindingFlags.NonPublic);
        if (property == null)
        {
            // An unknown code falls back to the raw code, so new server values still display
            // something.
            return val;
        }
        return (string)property.GetValue(null);
    }

    /// <summary>
    /// Converts a value back.
    /// </summary>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    /// <param name="value">The value to convert back.</param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
    /// <param name="culture">The culture to be used in the converter logic.</param>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
