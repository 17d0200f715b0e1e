// Part of the Android host stand-in: what a screen shows of a page, as text.
namespace AndroidHost;

public static class Screen
{
    public static string Describe(Page page)
    {
        var lines = new List<string> { $"== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)}" };
        Walk(page, lines);
        return string.Join(Environment.NewLine, lines);
    }

    public static IEnumerable<T> Find<T>(Element root) where T : Element =>
        ((IVisualTreeElement)root).GetVisualChildren().OfType<Element>().SelectMany(c => (c is T t ? [t] : Array.Empty<T>()).Concat(Find<T>(c)));

    private static void Walk(Element element, List<string> lines)
    {
        if (element is VisualElement { IsVisible: false })
            return;
        var text = element switch
        {
            Label label => label.FormattedText?.ToString() ?? label.Text,
            Button button => $"[{button.Text}]",
            Entry entry => $"<{(string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text)}>",
            Editor editor => $"<{(string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text)}>",
            Picker picker => $"<{(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : picker.Title)}>",
            _ => null,
        };
        if (!string.IsNullOrWhiteSpace(text))
            lines.Add("  " + text);
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            Walk(child, lines);
    }
}
