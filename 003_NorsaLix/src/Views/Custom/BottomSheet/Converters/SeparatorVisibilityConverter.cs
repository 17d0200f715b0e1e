/*
 * Shows a separator under each bottom sheet item except the last, found in the ItemsSource of the
 * CollectionView passed as parameter.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;


namespace NorsaLix.Views.Custom.BottomSheet.Converters
{
    public class SeparatorVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cView = (parameter as CollectionView);
            if (value == null) return false;
            // index ends as the 1-based position of the last match: of three items, the third
            // gives 3 == count, hiding its separator; no match leaves -1, so true.
            int count = 0, index = -1;
            foreach (var i in cView.ItemsSource)
            {
                count++;
                if (value.Equals(i))
                {
                    index = count;
                }
            }
            return (index != count);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
