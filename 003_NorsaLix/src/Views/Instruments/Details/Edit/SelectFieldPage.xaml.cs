/*
 * Shows a modal page where the user picks a value from a fetched list or, when allowed, types free
 * text, and returns the outcome to an awaiting caller. OpenAsModal builds the page around a new
 * TaskCompletionSource, pushes it, and awaits that source's task. The tap handlers later pop the
 * page, then complete the source with the value or cancel it. The cancel and validate frames are
 * disabled at each attempt and re-enabled only when validation fails. On load, the editor takes
 * focus and the view model's list is refreshed.
 */
using CommunityToolkit.Maui.Core.Platform;
using NorsaLix.ViewModels.Instruments.Details.Edit;
using NorsaLix.Resources.Strings;

namespace NorsaLix.Views.Instruments.Details.Edit;

public partial class SelectFieldPage : ContentPage
{
    private readonly TaskCompletionSource<string?> completionSource;
    private readonly bool allowFreeText;
    private readonly bool isRequired;
    
    public SelectFieldCollectionViewModel PossibleValuesVM { get; private init; }

    public SelectFieldPage(string pageTitle, bool allowFreeText, bool isRequired, TaskCompletionSource<string?> completionSource, Func<string, int, int, Task<IEnumerable<string>>> fetchFunction)
    {
        this.completionSource = completionSource;
        this.allowFreeText = allowFreeText;
        this.isRequired = isRequired;
        this.PossibleValuesVM = new SelectFieldCollectionViewModel(fetchFunction);

        InitializeComponent();

        // XAML bindings resolve against the page itself, so list and value bindings go through
        // PossibleValuesVM.
        BindingContext = this;
        titleLabel.Text = pageTitle;
        valueEditor.Placeholder = allowFreeText ? AppResources.EditPage_SelectFieldPagePlaceholderFreeText : AppResources.EditPage_SelectFieldPagePlaceholderSelectText;
        Loaded += SelectFieldPage_Loaded;
    }

    /// <summary>
    /// Succeeded is false only when the page was cancelled; a confirmed but empty value still
    /// returns true.
    /// </summary>
    public static async Task<(bool Succeeded, string? Value)> OpenAsModal(string pageTitle,bool allowFreeText, bool isRequired, Func<string, int, int, Task<IEnumerable<string>>> fetchFunction)
    {
        var completionSource = new TaskCompletionSource<string?>();
        var awaiter = completionSource.Task;

        var selectFieldPage = new SelectFieldPage(
            pageTitle: pageTitle,
            allowFreeText: allowFreeText,
            isRequired: isRequired,
            completionSource: completionSource,
            fetchFunction: fetchFunction
        );

        await Shell.Current.Navigation.PushModalAsync(selectFieldPage);
        try
        {
            // SetCanceled in Cancel makes this await throw TaskCanceledException, caught below;
            // after a normal completion, Result is already available and does not block.
            await awaiter;
            return (Succeeded: true, Value: awaiter.Result);
        }
        catch (TaskCanceledException)
        {
            return (Succeeded: false, Value: null);
        }
    }
    
    private void SelectFieldPage_Loaded(object sender, EventArgs __)
    {
        valueEditor.Focus();

        // Refresh is started without being awaited, so the Loaded handler returns at once.
        PossibleValuesVM.Refresh().ConfigureAwait(false);
    }
        
    protected override bool OnBackButtonPressed()
    {
        // Back goes through the buttons' state as a cancel tap does, so a second back, or a back
        // after validate, neither pops twice nor completes the source twice.
        if (cancelFrame.IsEnabled)
        {
            SetButtonsIsEnabled(enable: false);
            Cancel();
        }
        // Returning true marks the back press as handled, so the platform does not pop the page
        // itself; Cancel does the pop.
        return true;
    }

    private void CancelTappedEvent(object sender, TappedEventArgs __)
    {
        SetButtonsIsEnabled(enable: false);
        Cancel();
    }

    private async void Cancel()
    {
        // The page is popped before the source completes, so the caller resumes only after the
        // modal is gone.
        await Close();
        completionSource.SetCanceled();
    }

    private async void ValidateTappedEvent(object sender, TappedEventArgs __)
    {
        SetButtonsIsEnabled(enable: false);

        // The required check runs first. For example, with isRequired true and Value "  ", the
        // Errors_Required alert shows and the list check is skipped.
        if (!IsRequiredCheck())
        {
            await DisplayAlert(AppResources.Errors_ErrorTitle, AppResources.Errors_Required, "OK");
            SetButtonsIsEnabled(enable: true);
            return;
        }

        if (!IsValueValid())
        {
            await DisplayAlert(AppResources.Errors_ErrorTitle, AppResources.Errors_SelectItemInList, "OK");
            SetButtonsIsEnabled(enable: true);
            return;
        }
        
        await Close();
        completionSource.SetResult(PossibleValuesVM.Value);
    }

    private bool IsValueValid()
    {
        // With allowFreeText false and isRequired false, an empty Value passes through the third
        // clause, so the caller gets Succeeded true with an empty string.
        return allowFreeText || PossibleValuesVM.Items.Contains(PossibleValuesVM.Value) || (!isRequired && string.IsNullOrWhiteSpace(PossibleValuesVM.Value));
    }
    
    private bool IsRequiredCheck()
    {
        return !isRequired || !string.IsNullOrWhiteSpace(PossibleValuesVM.Value);
    }

    private void ClearValueTappedEvent(object sender, TappedEventArgs __)
    {
        PossibleValuesVM.Value = string.Empty;
    }

    private async Task Close()
    {
        valueEditor.Unfocus();
        await Shell.Current.Navigation.PopModalAsync();
    }

    private void SetValueTappedEvent(object sender, TappedEventArgs e)
    {
        // Each list row's BindingContext is its string item; if the sender is not a Grid, Value
        // becomes null.
        var item = (sender as Grid)?.BindingContext as string;
        
        PossibleValuesVM.Value = item;
    }

    private void SetButtonsIsEnabled(bool enable)
    {
        cancelFrame.IsEnabled = enable;
        validateFrame.IsEnabled = enable;
    }

    private async void HideKeyboard_Scrolled(object? sender, ItemsViewScrolledEventArgs e)
    {
        // A zero vertical delta means no vertical scroll, and there is nothing to hide when the
        // keyboard is already down.
        if (e.VerticalDelta == 0 || !valueEditor.IsSoftKeyboardShowing()) return;

        valueEditor.Unfocus();
        await valueEditor.HideKeyboardAsync();
    }
}
