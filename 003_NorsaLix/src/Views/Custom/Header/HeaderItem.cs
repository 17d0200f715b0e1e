/*
 * A header entry with bindable properties for an icon, a command, its parameter and a visibility
 * flag that defaults to true. ExecuteTapInteraction handles a tap: subscribers to Tapped take
 * precedence, and Command runs only when no handler is attached and CanExecute allows it.
 */
using System.Windows.Input;

namespace NorsaLix.Views.Custom.Header;

public class HeaderItem : Element
{
    public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(HeaderItem));
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(HeaderItem));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(HeaderItem));
    public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(HeaderItem), true);


    public event EventHandler<HeaderItemTappedEventArgs>? Tapped;

    public string Icon
    {
        get => (string)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }
    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    public void ExecuteTapInteraction()
    {
        // Any Tapped handler replaces the command entirely. The method returns after raising the
        // event, so Command is not run even when it is set.
        if (Tapped is not null)
        {
            Tapped(this, new HeaderItemTappedEventArgs());
            return;
        }

        // With no handler attached, a null command does nothing, and so does one whose CanExecute
        // rejects CommandParameter.
        if (Command is null) return;
        if (!Command.CanExecute(CommandParameter)) return;
        Command.Execute(CommandParameter);
    }
}

/// <summary>
/// Carries no data, so handlers identify the tapped item through the sender argument.
/// </summary>
public class HeaderItemTappedEventArgs
{
    public HeaderItemTappedEventArgs()
    {
    }
}
