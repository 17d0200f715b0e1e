/*
 * Builds a page header in code as a three-column grid: the back button, the title block, and a row
 * of item icons. The fixed parts bind to the header's own bindable properties. The icons are
 * rebuilt from Items each time that collection changes. Whenever the header's binding context
 * changes, the items are given the new one.
 */
using System.Windows.Input;
using CommunityToolkit.Maui.Converters;

namespace NorsaLix.Views.Custom.Header;

/// <summary>
/// Page header: a back button running BackCommand, the title and subtitle, and the icons of its
/// items, each tap going to the item's ExecuteTapInteraction.
/// </summary>
public class Header : ContentView
{
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Header));
    public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(nameof(SubTitle), typeof(string), typeof(Header));
    public static readonly BindableProperty BackCommandProperty = BindableProperty.Create(nameof(BackCommand), typeof(ICommand), typeof(Header));
    /// <summary>
    /// The default collection comes from DefaultItemsCreator, which the property system calls for
    /// each header, so headers don't share one collection.
    /// </summary>
    public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items),
        typeof(ObservableBindableObjectCollection<HeaderItem>), typeof(Header),
        defaultValueCreator: ObservableBindableObjectCollection<HeaderItem>.DefaultItemsCreator,
        // The collection's callback takes the new value before the old one.
        propertyChanged: (bindable, oldValue, newValue) => ObservableBindableObjectCollection<HeaderItem>.OnItemsChanged(bindable, newValue, oldValue));

    /// <summary>
    /// Holds one button per item, rebuilt by UpdateItems; it fills the grid's third, auto-sized
    /// column.
    /// </summary>
    private readonly HorizontalStackLayout _itemsLayout = new() { Spacing = 10 };

    public Header()
    {
        // The arrow is fixed at 28 by 28, the same size as each item icon built in UpdateItems.
        var backButton = new ImageButton { Source = "arrow_back_black", WidthRequest = 28, HeightRequest = 28 };
        backButton.SetBinding(ImageButton.CommandProperty, new Binding(nameof(BackCommand), source: this));
        // IsNotNullConverter turns the command into a bool, so a page that sets no BackCommand
        // shows no back button.
        backButton.SetBinding(IsVisibleProperty, new Binding(nameof(BackCommand), source: this, converter: new IsNotNullConverter()));

        var title = new Label { FontSize = 18, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.TailTruncation };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        var subTitle = new Label { LineBreakMode = LineBreakMode.TailTruncation };
        subTitle.SetBinding(Label.TextProperty, new Binding(nameof(SubTitle), source: this));
        // The subtitle is hidden only when null; an empty string still leaves the label visible,
        // showing no text.
        subTitle.SetBinding(IsVisibleProperty, new Binding(nameof(SubTitle), source: this, converter: new IsNotNullConverter()));

        // Auto, star, auto: the back button and the icons take their own widths, and the title
        // block takes the rest, where tail truncation cuts long text.
        var grid = new Grid
        {
            Padding = new Thickness(10),
            ColumnSpacing = 10,
            ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
        };
        grid.Add(backButton, 0);
        grid.Add(new VerticalStackLayout { VerticalOptions = LayoutOptions.Center, Children = { title, subTitle } }, 1);
        grid.Add(_itemsLayout, 2);
        Content = grid;

        // Reading Items here creates the default collection, so this handler sits on that
        // collection; any add, remove or clear rebuilds every icon.
        Items.CollectionChanged += (_, _) => UpdateItems();
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string SubTitle
    {
        get => (string)GetValue(SubTitleProperty);
        set => SetValue(SubTitleProperty, value);
    }

    public ICommand BackCommand
    {
        get => (ICommand)GetValue(BackCommandProperty);
        set => SetValue(BackCommandProperty, value);
    }

    public ObservableBindableObjectCollection<HeaderItem> Items => (ObservableBindableObjectCollection<HeaderItem>)GetValue(ItemsProperty);

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Items declared in XAML arrive before the page's context does.
        ObservableBindableObjectCollection<HeaderItem>.SetBindings(Items, BindingContext);
    }

    /// <summary>
    /// Rebuilds from scratch rather than patching: with three items, removing the second clears the
    /// layout and builds two new buttons.
    /// </summary>
    private void UpdateItems()
    {
        _itemsLayout.Children.Clear();
        foreach (var item in Items)
        {
            // The icon is copied once, so a later change to an item's Icon shows only after the
            // next collection change.
            var button = new ImageButton { Source = item.Icon, WidthRequest = 28, HeightRequest = 28 };
            // Visibility, unlike the icon, stays bound to the item, so an item can hide its button
            // without a rebuild.
            button.SetBinding(IsVisibleProperty, new Binding(nameof(HeaderItem.IsVisible), source: item));
            // Each handler captures its own loop item, because foreach gives a fresh variable on
            // each pass.
            button.Clicked += (_, _) => item.ExecuteTapInteraction();
            _itemsLayout.Children.Add(button);
        }
    }
}
