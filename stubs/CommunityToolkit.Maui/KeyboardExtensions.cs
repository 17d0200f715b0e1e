// Stand-in for CommunityToolkit.Maui (not served here): the soft keyboard of a text input. There
// is no soft keyboard here; hiding it takes the focus away, as it does on a phone.
namespace CommunityToolkit.Maui.Core.Platform
{
    public static class KeyboardExtensions
    {
        public static bool IsSoftKeyboardShowing(this ITextInput targetView) => targetView is VisualElement { IsFocused: true };

        public static ValueTask<bool> HideKeyboardAsync(this ITextInput targetView, CancellationToken token = default)
        {
            if (targetView is not VisualElement { IsFocused: true } element)
                return ValueTask.FromResult(false);
            element.Unfocus();
            return ValueTask.FromResult(true);
        }
    }
}
