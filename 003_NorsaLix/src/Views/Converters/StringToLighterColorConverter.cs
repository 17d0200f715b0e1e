/*
 * Parses a hex color string and lightens it for display, returning dark grey when the string is
 * empty or fails to parse; converting back writes any color as ARGB hex, or dark grey's hex for a
 * non-color.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Globalization;

namespace NorsaLix.Views.Converters
{
    public class StringToLighterColorConverter : IValueConverter
    {
        private const float LUMINOSITY_DELTA = 0.50f;
        private static readonly Color DEFAULT_COLOR = Colors.DarkGrey;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string hex = value?.ToString();

                if (String.IsNullOrEmpty(hex)) return DEFAULT_COLOR;
                // A string that FromArgb rejects throws here and ends at the dark grey fallback
                // below.
                return Color.FromArgb(hex).AddLuminosity(LUMINOSITY_DELTA);
            }
            catch (Exception) { }
            return StringToLighterColorConverter.DEFAULT_COLOR;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color = value as Color;
            return color == null ? DEFAULT_COLOR.ToArgbHex() : color.ToArgbHex();
        }
    }
}
