/*
 * Shows a modal page for editing one text value and returns the outcome through a
 * TaskCompletionSource. OpenAsModal pushes the page and awaits that source. Validate sets the
 * edited text as the result, while a cancel tap or the back button cancels it, and the caller
 * turns cancellation into (false, null). Buttons are disabled before each close, so a repeated tap
 * doesn't start a second pop.
 */
using Microsoft.Maui.Controls;
using NorsaLix.Resources.Strings;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace NorsaLix.Views.Instruments.Details.Edit;

public partial class FreeFieldPage : ContentPage
{
    /// <summary>
    /// Settled only after PopModalAsync finishes, so the awaiting caller resumes with the page
    /// already gone.
    /// </summary>
    private readonly TaskCompletionSource<string> completionSource;
    private readonly bool isRequired;
    private string _value;

    public string Value
    {
        get => _value;
        set
        {
            // Raises PropertyChanged only on a real change; the static Equals also treats two
            // nulls as equal.
            if (Equals(_value, value))
            {
                return;
            }
            _value = value;
            OnPropertyChanged();
        }
    }

    public string PageTitle { get; set; }

    public FreeFieldPage(string pageTitle, string currentValue, bool isRequired, TaskCompletionSource<string> completionSource)
    {
        PageTitle = pageTitle;
        Value = currentValue;
        this.completionSource = completionSource;
        this.isRequired = isRequired;
        InitializeComponent();
        // The XAML bindings resolve PageTitle and Value on the page itself.
        BindingContext = this;
        Loaded += FreeFieldPage_Loaded;
    }

    public static async Task<(bool result, string content)> OpenAsModal(string pageTitle, string currentValue, bool isRequired = false)
    {
        TaskCompletionSource<string> tcs = new();
        Task<string> task = tcs.Task;
        await Shell.Current.Navigation.PushModalAsync(new FreeFieldPage(pageTitle, currentValue, isRequired, tcs));
        try
        {
            // SetCanceled makes this await throw TaskCanceledException, which the catch below
            // turns into (false, null).
            await task;
            return (true, task.Result);
        }
        catch (TaskCanceledException)
        {
            return (false, null);
        }
    }

    private void FreeFieldPage_Loaded(object sender, EventArgs e)
    {
        valueEditor.Focus();
    }

    protected override bool OnBackButtonPressed()
    {
        // Goes through the buttons' state as a cancel tap does, so a second back, or a back after
        // validate, neither pops twice nor settles the source twice.
        if (cancelFrame.IsEnabled)
        {
            SetButtonsIsEnabled(false);
            Cancel();
        }
        // Returning true always suppresses the default back navigation, leaving the pop to Close.
        return true;
    }

    private void CancelTappedEvent(object sender, TappedEventArgs e)
    {
        SetButtonsIsEnabled(false);
        Cancel();
    }

    private async void Cancel()
    {
        await Close();
        // Follows the same order as validate: pop first, then settle the source.
        completionSource.SetCanceled();
    }

    private async void ValidateTappedEvent(object sender, TappedEventArgs e)
    {
        SetButtonsIsEnabled(false);
        // When isRequired is false, any value passes. Otherwise null, empty or whitespace-only
        // text such as "  " fails, and the buttons are re-enabled for another try.
        if (!IsRequiredCheck())
        {
            await DisplayAlert(AppResources.Errors_ErrorTitle, AppResources.Errors_Required, "OK");
            SetButtonsIsEnabled(true);
            return;
        }
        await Close();
        completionSource.SetResult(Value);
    }

    private bool IsRequiredCheck()
    {
        return !isRequired || !string.IsNullOrWhiteSpace(Value);
    }

    private void ClearValueTappedEvent(object sender, TappedEventArgs e)
    {
        Value = string.Empty;
    }

    private async Task Close()
    {
        valueEditor.Unfocus();
        await Shell.Current.Navigation.PopModalAsync();
    }

    private void SetButtonsIsEnabled(bool enable)
    {
        cancelFrame.IsEnabled = enable;
        validateFrame.IsEnabled = enable;
    }
}
