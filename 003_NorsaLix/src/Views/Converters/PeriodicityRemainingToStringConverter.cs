using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NorsaLix.Models.Instruments;
using AppResources = NorsaLix.Resources.Strings.AppResources;

namespace NorsaLix.Views.Converters;

public class PeriodicityRemainingToStringConverter : IValueConverter
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    /// <param name="value">The value to convert a <see cref="Periodicity"/></param>
    /// <param name="targetType">The type to convert to.</param>
    /// <param name="parameter">An optional parameter to be used in the converter logic.</param>
    /// <param name="culture">The culture to be used in the converter logic.</param>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not Periodicity periodicity)
        {
            return string.Empty;
        }

        // A calendar periodicity with no next date has no remaining count to show, so the label is
        // empty.
        if (periodicity.NextDate == null && periodicity.IsCalendarValue)
        {
            return string.Empty;
        }

        // A negative remaining value means the instrument is overdue. The sign is dropped and the
        // wording changes: -3 shows "late 3 <unit>", and 5 shows "remaining 5 <unit>".
        var isLate = periodicity.RemainingValue < 0;
        var str = isLate ? AppResources.InstrumentsPeriodicityPage_Late : AppResources.InstrumentsPeriodicityPage_Remaining;
        var valueStr = Math.Abs(periodicity.RemainingValue);
        // Reuses the unit converter, so an unknown unit code appears as the raw code.
        var unit = new PeriodicityUnitToStringConverter().Convert(periodicity.RemainingValueUnit, typeof(string), null, null);
        return $"{str} {valueStr} {unit}";
    }

    /// <summary>
    /// Converts a value back.
    /// </summary>
    /// <returns>Nothing.</returns>
    /// <param name="value">Nothing.</param>
    /// <param name="targetTypes">Nothing.</param>
    /// <param name="parameter">Nothing.</param>
    /// <param name="culture">Nothing.</param>
    public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
