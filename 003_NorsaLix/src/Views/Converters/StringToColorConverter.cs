using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Globalization;

namespace NorsaLix.Views.Converters
{
    public class StringToColorConverter : IValueConverter
    {
        private static readonly Color DEFAULT_COLOR = Colors.Transparent;

        /// <summary> Conversion to the actual color </summary>
        /// <param name="value">Color in Hex </param>
        /// <param name="targetType"> Should be Color.</param>
        /// <param name="parameter">Optional, not used</param>
        /// <param name="culture">Optional  </param>
        /// <returns> Returns a color, Color.Transparent if there was an error or empty</returns>

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any exception raised while parsing returns the transparent default instead of
            // reaching the binding.
            try
            {
                string hex = value?.ToString();
                // Null or empty input gives transparent.
                if (String.IsNullOrEmpty(hex)) return DEFAULT_COLOR;
                // Transparent if the API sends back its default value
                if (String.Equals(hex, Colors.Black.ToHex())) return DEFAULT_COLOR;
                // The black check compares exact text against the ToHex output. Other spellings of
                // black, such as a different case or an added alpha channel, are parsed as a
                // normal colour.
                return Color.FromArgb(hex);
            }
            catch (Exception) { }
            return StringToColorConverter.DEFAULT_COLOR;
        }

        /// <summary>
        /// Should never be required within the app because we are only reading values the from the API
        /// </summary>
        /// <param name="value">The whole Color object.</param>
        /// <param name="targetType">Should be string.</param>
        /// <param name="parameter">Optional, not used.</param>
        /// <param name="culture">Optional, not used.</param>
        /// <returns>The color in hex</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color = value as Color;
            // A null or non-Color value is written back as the transparent hex string.
            return color == null ? DEFAULT_COLOR.ToArgbHex() : color.ToArgbHex();
        }
    }
}
