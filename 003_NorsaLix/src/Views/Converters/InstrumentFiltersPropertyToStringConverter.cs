using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NorsaLix.Models.Instruments.Filters;
using AppResources = NorsaLix.Resources.Strings.AppResources;

namespace NorsaLix.Views.Converters;

public class InstrumentFiltersPropertyToStringConverter : IValueConverter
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
        // Null or any value that is not an InstrumentFilterProperty gives an empty label.
        if (value is not InstrumentFilterProperty property)
        {
            return string.Empty;
        }

        // Maps each filter field to its localized title. Any field not listed here shows an empty
        // label, so adding a filter field needs a line here and a resource string.
        return property switch
        {
            InstrumentFilterProperty.CLIENT_CODE =>   AppResources.Filters_ClientCode,
            InstrumentFilterProperty.DESIGNATION =>   AppResources.Filters_Designation,
            InstrumentFilterProperty.LOCATION =>      AppResources.Filters_Location,
            InstrumentFilterProperty.USAGE_STATUS =>  AppResources.Filters_UsageStatus,
             _ => string.Empty
        };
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
        // Only one-way bindings are supported.
        throw new NotImplementedException();
    }
}
