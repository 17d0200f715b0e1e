using CommunityToolkit.Maui.Behaviors;

namespace NorsaLix.Views.Custom.BottomSheet
{
    /// <summary>
    /// An icon that opens the sheet of its items; the chosen item's Interact runs. The items get
    /// the sheet's BindingContext, so a handler finds the row the sheet stands on.
    /// </summary>
    public class BottomSheet : ContentView
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(BottomSheet));
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(BottomSheet));
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(double), typeof(BottomSheet), 24d);
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items),
            typeof(ObservableBindableObjectCollection<IBottomSheetElement>), typeof(BottomSheet),
            defaultValueCreator: ObservableBindableObjectCollection<IBottomSheetElement>.DefaultItemsCreator,
            // The collection's callback takes the new value before the old one.
            propertyChanged: (bindable, oldValue, newValue) => ObservableBindableObjectCollection<IBottomSheetElement>.OnItemsChanged(bindable, newValue, oldValue));

        public BottomSheet()
        {
            var button = new ImageButton();
            button.SetBinding(ImageButton.SourceProperty, new Binding(nameof(Icon), source: this));
            button.SetBinding(WidthRequestProperty, new Binding(nameof(IconSize), source: this));
            button.SetBinding(HeightRequestProperty, new Binding(nameof(IconSize), source: this));
            var tint = new IconTintColorBehavior();
            tint.SetBinding(IconTintColorBehavior.TintColorProperty, new Binding(nameof(IconColor), source: this));
            button.Behaviors.Add(tint);
            button.Clicked += async (_, _) => await Open();
            Content = button;
        }

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public double IconSize
        {
            get => (double)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }

        public ObservableBindableObjectCollection<IBottomSheetElement> Items => (ObservableBindableObjectCollection<IBottomSheetElement>)GetValue(ItemsProperty);

        /// <summary>
        /// Shows the items' texts as a sheet on the page and runs the one chosen; dismissing the
        /// sheet runs none.
        /// </summary>
        public async Task Open()
        {
            Element? page = this;
            while (page is not null and not Page)
                page = page.Parent;
            if (page is not Page sheetPage)
                return;

            var choice = await sheetPage.DisplayActionSheetAsync(null, null, null, Items.Select(i => i.Text).ToArray());
            Items.FirstOrDefault(i => i.Text == choice)?.Interact(this);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Items declared in a DataTemplate arrive before the row's context does.
            ObservableBindableObjectCollection<IBottomSheetElement>.SetBindings(Items, BindingContext);
        }
    }
}
