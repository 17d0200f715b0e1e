/*
 * Android implementation of the device id lookup, returning the Settings.Secure ANDROID_ID string
 * read through the application context's content resolver.
 */
using NorsaLix.Services.Device;
using Android.Content;
using Android.Provider;
using Android.App;
using Application = Android.App.Application;

namespace NorsaLix.Platforms.Android.Services.Device
{
    public class AndroidGetDeviceInfo : GetDeviceInfo
    {
        public override string GetDeviceID()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }
    }
}
