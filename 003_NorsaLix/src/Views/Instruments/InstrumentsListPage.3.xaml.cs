using NorsaLix.Models.Instruments.Filters;
using NorsaLix.ViewModels.Instruments;

namespace NorsaLix.Views.Instruments;

[QueryProperty(nameof(Refresh), "refresh")]
[QueryProperty(nameof(Collapse), "collapse")]
public partial class InstrumentsListPage : ContentPage
{
    /// <summary>
    /// Builds the chip template for one active filter; each chip's binding context is the filter
    /// item itself, so the label and the button's parameter both bind to that item.
    /// </summary>
    private DataTemplate CreateActiveFilterTemplate()
    {
        return new DataTemplate(() =>
        {
            var filterLabel = new Label
            {
                TextColor = FindStaticResource("PrimaryText") as Color,
                LineBreakMode = LineBreakMode.MiddleTruncation
            };
            filterLabel.SetBinding(Label.TextProperty, new Binding(
                nameof(InstrumentFilter.Value),
                converter: FindStaticResource("InstrumentFilterToStringConverter") as IValueConverter));

            var removeButton = new ImageButton
            {
                Source = ImageSource.FromFile("close_black"),
                WidthRequest = 20,
                HeightRequest = 20
            };
            Grid.SetColumn(removeButton, 1);
            // The command lives on the page's view model, not on the filter item, so this binding
            // takes an explicit source instead of the chip's binding context.
            removeButton.SetBinding(ImageButton.CommandProperty, new Binding(
                "InstrumentClearFiltersVM.RemoveFilterCommand",
                source: behind));
            // "." passes the whole filter item to the command, so the command receives the exact
            // filter whose chip was tapped.
            removeButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            grid.Children.Add(filterLabel);
            grid.Children.Add(removeButton);

            var secondary = FindStaticResource("Secondary");
            return new Border
            {
                BackgroundColor = secondary as Color,
                Stroke = secondary as Brush ?? (secondary is Color strokeColor ? new SolidColorBrush(strokeColor) : null),
                HeightRequest = 35,
                Padding = new Thickness(10, 5),
                Content = grid
            };
        });
    }

    /// <summary>
    /// Page resources take precedence over application resources; returns null when neither has the
    /// key, so callers' "as" casts yield null.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }

        return null;
    }
}
