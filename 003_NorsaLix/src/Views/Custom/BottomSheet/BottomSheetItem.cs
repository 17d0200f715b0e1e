/*
 * Describes one tappable row of a bottom sheet: its text, icon, their colors and an optional
 * command, all as bindable properties so markup can set or bind them. When the row is chosen,
 * Interact raises Tapped if anyone has subscribed and stops there; only with no subscriber does it
 * fall back to running Command with CommandParameter, and only if the command allows it. Icon is
 * what the bottom sheet's icon visibility check reads through IBottomSheetElement.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Windows.Input;

namespace NorsaLix.Views.Custom.BottomSheet
{
    public class BottomSheetItem : Element, IBottomSheetElement
    {
        /// <summary>
        /// Defaults to null; every property here is TwoWay, so a bound source also receives values
        /// set on the item.
        /// </summary>
        public static readonly BindableProperty TextProperty =
                BindableProperty.Create(nameof(Text),
                                        typeof(string),
                                        typeof(BottomSheetItem),
                                        null,
                                        BindingMode.TwoWay);

        /// <summary>
        /// Black unless set, the same default as IconColor.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
                BindableProperty.Create(nameof(TextColor),
                                        typeof(Color),
                                        typeof(BottomSheetItem),
                                        Colors.Black,
                                        BindingMode.TwoWay);

        public static readonly BindableProperty IconProperty =
                BindableProperty.Create(nameof(Icon),
                                        typeof(string),
                                        typeof(BottomSheetItem),
                                        null,
                                        BindingMode.TwoWay);

        public static readonly BindableProperty IconColorProperty =
                BindableProperty.Create(nameof(IconColor),
                                        typeof(Color),
                                        typeof(BottomSheetItem),
                                        Colors.Black,
                                        BindingMode.TwoWay);

        /// <summary>
        /// Used only when Tapped has no subscribers; see Interact.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
                BindableProperty.Create(nameof(Command),
                                        typeof(ICommand),
                                        typeof(BottomSheetItem),
                                        null,
                                        BindingMode.TwoWay);

        /// <summary>
        /// Passed to both CanExecute and Execute.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
                BindableProperty.Create(nameof(CommandParameter),
                                        typeof(object),
                                        typeof(BottomSheetItem),
                                        null,
                                        BindingMode.TwoWay);

        /// <summary>
        /// Any subscriber takes over the tap, so Command is then skipped even if it is set.
        /// </summary>
        public event System.EventHandler<BottomSheetItemTappedEventArgs> Tapped;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public string Icon
        {
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public Color IconColor
        {
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Handles a tap on the item. The sheet it was chosen in is not read here.
        /// </summary>
        public void Interact(BottomSheet? bottomSheet)
        {
            // The event wins: with at least one handler, the early return keeps Command from also
            // running, so a single tap never fires both.
            if (Tapped != null)
            {
                Tapped(this, new BottomSheetItemTappedEventArgs());
                return;
            }

            // With no subscriber and no command, the tap does nothing.
            if (Command == null) return;
            if (Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }

    /// <summary>
    /// Carries no data; handlers get the item from the sender argument.
    /// </summary>
    public class BottomSheetItemTappedEventArgs
    {
    }
}
