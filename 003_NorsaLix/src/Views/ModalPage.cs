/*
 * Builds modal pages that take services from the MAUI handler's service provider once a handler is
 * attached, then tell subclasses; pages report closing with a success flag, and the generic form
 * adds a typed result.
 */
using System;
using Microsoft.Maui.Controls;

namespace NorsaLix.Views;

public abstract class ModalPage : ContentPage {
public delegate void ClosedDelegate(bool isSuccess);
public event ClosedDelegate? Closed;

protected delegate void ServicesInitializedDelegate();

protected abstract void InitializeServices(IServiceProvider servicesProvider);

protected event ServicesInitializedDelegate? ServicesInitialized;

protected void InvokeClosed(bool isSuccess) {
        Closed?.Invoke(isSuccess);
}

protected ModalPage() {
        // Runs on each handler change, so a later re-attach initializes services again; detaching
        // leaves Handler null and is skipped.
        HandlerChanged += (_, __) => {
                if (Handler is null) return;

                var services = Handler.MauiContext!.Services;

                InitializeServices(services);
                // Raised after InitializeServices so subscribers see services already set up.
                ServicesInitialized?.Invoke();
        };
}
}

public abstract class ResultModalPage<T> : ModalPage {
/// <summary>
/// Only subclasses can set it; it stays default until they do.
/// </summary>
public T? Result { get; protected set; }
}
