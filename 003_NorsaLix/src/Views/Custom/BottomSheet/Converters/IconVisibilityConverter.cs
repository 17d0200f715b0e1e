/*
 * Decides whether a bottom sheet shows its icon column: true when any item in the CollectionView
 * passed as parameter has a non-empty Icon; the bound value itself is ignored.
 */
using Microsoft.Maui.Controls;
using System;
using System.Globalization;


namespace NorsaLix.Views.Custom.BottomSheet.Converters
{
    public class IconVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cView = (parameter as CollectionView);
            // The parameter must be a CollectionView with a non-null ItemsSource of
            // IBottomSheetElement items.
            foreach (var i in cView.ItemsSource)
            {
                if (!string.IsNullOrEmpty((i as IBottomSheetElement).Icon))
                {
                    return true;
                }
            }
            return false;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
