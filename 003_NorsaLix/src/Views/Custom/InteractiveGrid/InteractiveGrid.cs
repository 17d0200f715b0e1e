#if ANDROID
using Android.OS;
#endif
using System.Windows.Input;

namespace NorsaLix.Views.Custom.InteractiveGrid
{
    public class InteractiveGrid : Microsoft.Maui.Controls.Grid
    {
        /// <summary>
        /// Each interaction is offered as an event and as a command; a subscribed event always wins
        /// and the command is then ignored.
        /// </summary>
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(
            nameof(TapCommand), typeof(ICommand), typeof(InteractiveGrid), default(ICommand));

        public static readonly BindableProperty TapCommandParameterProperty = BindableProperty.Create(
            nameof(TapCommandParameter), typeof(object), typeof(InteractiveGrid), default(object));

        public static readonly BindableProperty LongPressCommandProperty = BindableProperty.Create(
            nameof(LongPressCommand), typeof(ICommand), typeof(InteractiveGrid), default(ICommand));

        public static readonly BindableProperty LongPressCommandParameterProperty = BindableProperty.Create(
            nameof(LongPressCommandParameter), typeof(object), typeof(InteractiveGrid), default(object));

        public event EventHandler<InteractiveGridTappedEventArgs>? Tapped;

        public event EventHandler<InteractiveGridLongPressedEventArgs>? LongPressed;

        public ICommand? TapCommand
        {
            get => (ICommand?)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public object? TapCommandParameter
        {
            get => GetValue(TapCommandParameterProperty);
            set => SetValue(TapCommandParameterProperty, value);
        }

        public ICommand? LongPressCommand
        {
            get => (ICommand?)GetValue(LongPressCommandProperty);
            set => SetValue(LongPressCommandProperty, value);
        }

        public object? LongPressCommandParameter
        {
            get => GetValue(LongPressCommandParameterProperty);
            set => SetValue(LongPressCommandParameterProperty, value);
        }

        /// <summary>
        /// Must be called once at startup; it appends to the shared layout mapper, so it runs for
        /// every layout and acts only on InteractiveGrid.
        /// </summary>
        public static void RegisterMapping()
        {
#if ANDROID
            Microsoft.Maui.Handlers.LayoutHandler.Mapper.AppendToMapping("InteractiveGrid", (handler, view) =>
            {
                if (view is InteractiveGrid grid)
                {
                    // Subscribing to Click and LongClick makes the native view clickable. Because
                    // these lambdas are never removed, a second mapping of the same handler would
                    // add duplicate subscriptions.
                    handler.PlatformView.LongClick += (_, _) =>
                    {
                        ExecuteLongPressInteraction(grid);
                    };

                    handler.PlatformView.Click += (_, _) =>
                    {
                        ExecuteTapInteraction(grid);
                    };
                }
            });
#endif
        }

        private static void ExecuteTapInteraction(InteractiveGrid grid)
        {
            // The command path runs only when no handler is attached to Tapped.
            if (grid.Tapped is not null)
            {
                grid.Tapped.Invoke(grid, new InteractiveGridTappedEventArgs());
            }
            else
            {
                if (grid.TapCommand is null)
                    return;

                // CanExecute is checked with the same parameter later passed to Execute, so a
                // command that refuses that parameter is skipped silently.
                if (!grid.TapCommand.CanExecute(grid.TapCommandParameter))
                    return;

                grid.TapCommand.Execute(grid.TapCommandParameter);
            }
        }

        private static void ExecuteLongPressInteraction(InteractiveGrid grid)
        {
            // As with taps, a LongPressed subscriber takes precedence over LongPressCommand.
            if (grid.LongPressed is not null)
            {
                grid.LongPressed.Invoke(grid, new InteractiveGridLongPressedEventArgs());
            }
            else
            {
                if (grid.LongPressCommand is null)
                    return;

                if (!grid.LongPressCommand.CanExecute(grid.LongPressCommandParameter))
                    return;

                grid.LongPressCommand.Execute(grid.LongPressCommandParameter);
            }
        }
    }

    /// <summary>
    /// Carries no data; a handler can read the grid from the sender.
    /// </summary>
    public class InteractiveGridTappedEventArgs
    {
    }

    public class InteractiveGridLongPressedEventArgs
    {
    }
}
