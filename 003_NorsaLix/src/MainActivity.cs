/*
 * Android launcher activity that hosts the MAUI app, keeps it in portrait and forces light mode
 * each time it is created.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using Java.Lang;
using AndroidApplication = Android.App.Application;
using Environment = Android.OS.Environment;
using Exception = System.Exception;

namespace NorsaLix;

/// <summary>
/// The listed configuration changes are handled in place, so rotation or a density change does not
/// recreate the activity.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density, ScreenOrientation = ScreenOrientation.Portrait)]
public class MainActivity : MauiAppCompatActivity
{
    #region Methods

    protected override void OnCreate(Bundle? bundle)
    {
        base.OnCreate(bundle);

        // From API 31 the app-wide night mode is set through UiModeManager; older versions use the
        // AppCompat delegate's local setting instead.
        if (OperatingSystem.IsAndroidVersionAtLeast(31))
            ((UiModeManager)GetSystemService(UiModeService)).SetApplicationNightMode((int)UiNightMode.No);
        else
            Delegate.SetLocalNightMode(AppCompatDelegate.ModeNightNo);
    }

    #endregion
}
