using AppResources = NorsaLix.Resources.Strings.AppResources;
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NorsaLix.Views.Converters;

public class InstrumentFilterToStringConverter : IValueConverter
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
        // Null or non-string values give an empty string, not the "none" label.
        if (value is not string filterValue)
        {
            return string.Empty;
        }

        // An empty or whitespace-only filter shows the localized "none" text, so the row never
        // looks blank.
        if (!string.IsNullOrWhiteSpace(filterValue))
        {
            return filterValue;
        }
        else
        {
            return AppResources.InstrumentsFiltersPage_NoneValue;
        }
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
        // This always returns an empty string, so a two-way binding would write an empty value
        // back to the source.
        return string.Empty;
    }
}
