// Stand-in for CommunityToolkit.Maui (not served here): the value converters NorsaLix uses.
using System.Collections;
using System.Globalization;

namespace CommunityToolkit.Maui.Converters
{
    public abstract class BaseConverterOneWay<TFrom> : IValueConverter
    {
        protected abstract bool Convert(TFrom? value);

        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => Convert(value is TFrom from ? from : default);

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;

        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) => value is not true;
    }

    public class IsNotNullConverter : BaseConverterOneWay<object>
    {
        protected override bool Convert(object? value) => value is not null;
    }

    public class IsListNotNullOrEmptyConverter : BaseConverterOneWay<IEnumerable>
    {
        protected override bool Convert(IEnumerable? value) => value?.GetEnumerator().MoveNext() == true;
    }

    public class IsStringNotNullOrEmptyConverter : BaseConverterOneWay<string>
    {
        protected override bool Convert(string? value) => !string.IsNullOrEmpty(value);
    }

    public class IsStringNotNullOrWhiteSpaceConverter : BaseConverterOneWay<string>
    {
        protected override bool Convert(string? value) => !string.IsNullOrWhiteSpace(value);
    }
}
