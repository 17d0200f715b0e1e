#if ANDROID
using Microsoft.Maui.Hosting;
using NorsaLix.Platforms.Android.Views.NativeCameraView;

namespace NorsaLix.Views.Custom.NativeCameraView
{
    public static class NativeCameraViewExtensions
    {
        /// <summary>
        /// Maps the interface, not the concrete view, to the Android handler, so any
        /// INativeCameraView uses it.
        /// </summary>
        public static void AddNativeCameraViewHandler(this IMauiHandlersCollection handlers)
        {
            handlers.AddHandler(typeof(INativeCameraView), typeof(AndroidNativeCameraViewHandler));

        }
    }
}
#endif
