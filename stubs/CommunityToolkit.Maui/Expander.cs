// Stand-in for CommunityToolkit.Maui (not served here): a view that shows its content only while
// it is expanded.
namespace CommunityToolkit.Maui.Views
{
    /// <summary>
    /// Unlike the toolkit's, this Expander has no tappable Header; only setting IsExpanded hides
    /// its content.
    /// </summary>
    [ContentProperty(nameof(Content))]
    public class Expander : ContentView
    {
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
            nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((Expander)bindable).UpdateContent());

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == ContentProperty.PropertyName)
                UpdateContent();
        }

        private void UpdateContent()
        {
            if (Content is not null)
                Content.IsVisible = IsExpanded;
        }
    }
}
