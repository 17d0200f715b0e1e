namespace NorsaLix.Views.Custom.BottomSheet
{
    /// <summary>
    /// An entry of a bottom sheet: its text and icon, and what a tap on it does.
    /// </summary>
    public interface IBottomSheetElement
    {
        string Text { get; }

        string Icon { get; }

        void Interact(BottomSheet? bottomSheet);
    }
}
