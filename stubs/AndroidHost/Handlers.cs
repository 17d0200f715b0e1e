// Stand-in for MAUI's Android handlers (part of the Android host stand-in): plain handlers with no
// native view behind them, so that elements get their MauiContext, HandlerChanged and Loaded.
using System.Reflection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Handlers;

namespace AndroidHost;

public sealed class PlainViewHandler() : ViewHandler<IView, object>(ViewMapper)
{
    protected override object CreatePlatformView() => new();
}

public sealed class PlainWindowHandler() : ElementHandler<IWindow, object>(ElementMapper), IWindowHandler
{
    protected override object CreatePlatformElement() => new();
}

public sealed class PlainElementHandler() : ElementHandler<IElement, object>(ElementMapper)
{
    protected override object CreatePlatformElement() => new();
}

/// <summary>
/// MAUI asks the window's services for its internal alert subscription; this proxy answers each
/// alert and action sheet with what the host decides.
/// </summary>
public class AlertAnswerer : DispatchProxy
{
    public static readonly Type SubscriptionType =
        typeof(Window).Assembly.GetType("Microsoft.Maui.Controls.Platform.IAlertManagerSubscription")!;

    public Host Host { get; set; } = null!;

    public static object Create(Host host)
    {
        var proxy = DispatchProxy.Create(SubscriptionType, typeof(AlertAnswerer));
        ((AlertAnswerer)proxy).Host = host;
        return proxy;
    }

    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        switch (args?[1])
        {
            case AlertArguments alert:
                var accepted = Host.Settings.AlertAnswer?.Invoke(alert) ?? true;
                Host.Show($"[alert] {alert.Title}: {alert.Message} [{alert.Accept}{(alert.Cancel is null ? "" : "/" + alert.Cancel)}] -> {(accepted ? alert.Accept : alert.Cancel)}");
                Host.Alerts.Add(alert);
                alert.SetResult(accepted);
                break;
            case ActionSheetArguments sheet:
                var choice = Host.Settings.ActionSheetAnswer?.Invoke(sheet) ?? sheet.Cancel;
                Host.Show($"[sheet] {string.Join(" | ", sheet.Buttons)} -> {choice}");
                sheet.SetResult(choice);
                break;
        }
        return null;
    }
}
