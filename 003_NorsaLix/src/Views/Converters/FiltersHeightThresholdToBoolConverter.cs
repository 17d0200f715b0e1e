using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace NorsaLix.Views.Converters;

public class FiltersHeightThresholdToBoolConverter : IMultiValueConverter
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // The expected values order is page size, threshold height, dynamic-height flag, then the
        // filter collection. The casts throw if a binding supplies another type or order.
        Size pageSize = (Size)values[0];
        double thresholdHeight = (double)values[1];
        bool dynamicHeight = (bool)values[2];
        // With no filters the result is false, whatever the page size or flag.
        if (!((IEnumerable<object>)values[3]).Any())
        {
            return false;
        }
        if (dynamicHeight)
        {
            return true;
        }
        // For example, a page height of 800 with a threshold of 600 gives true, and equal heights
        // give false.
        return pageSize.Height > thresholdHeight;
    }

    /// <summary>
    /// Converts a value back.
    /// </summary>
    /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        return null;
    }
}
