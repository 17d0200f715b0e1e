#if ANDROID
using Android.Widget;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
#endif

namespace NorsaLix.Views.Custom.BorderlessEntry
{
    public class BorderlessEntry : Microsoft.Maui.Controls.Entry
    {
        public static void RegisterMapping()
        {
#if IOS
            Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("BorderlessEntry", (handler, view) =>
            {
                if (view is BorderlessEntry entry)
                {
                    handler.PlatformView.Layer.BorderWidth = 0;
                    handler.PlatformView.BorderStyle = UIKit.UITextBorderStyle.None;
                }
            });
#elif ANDROID
            EntryHandler.Mapper.AppendToMapping("BorderlessEntry", (handler, entry) =>
            {
                if (entry is BorderlessEntry)
                    handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            });
#endif
        }
    }
}
