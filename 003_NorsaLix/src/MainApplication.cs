/*
 * Android application class that builds the MAUI app from the shared MauiProgram setup.
 */
using Android.App;
using Android.Runtime;
using Microsoft.Maui.Hosting;

namespace NorsaLix;

[Application]
public class MainApplication : MauiApplication
{
    #region Constructors

    /// <summary>
    /// The Android runtime calls this constructor to wrap the native application instance.
    /// </summary>
    public MainApplication(IntPtr handle, JniHandleOwnership ownership) 
        : base(handle, ownership) { }

    #endregion

    #region Methods

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

    #endregion
}
