using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace NorsaLix.Helpers
{
    public class DevicePermissionsHelper
    {
        public static async Task<bool> RequestFileManagerPermissions()
        {
            // From Android API 33 the storage permissions are no longer used, so no request is
            // made.
            if (DeviceInfo.Platform == DevicePlatform.Android && OperatingSystem.IsAndroidVersionAtLeast(33))
            {
                return true;
            }
            
            // Read is asked first; if it is refused, write is never asked.
            if (!await RequestPermission<Permissions.StorageRead>())
            {
                return false;
            }

            if (!await RequestPermission<Permissions.StorageWrite>())
            {
                return false;
            }

            return true;
        }

        public static async Task<bool> RequestCameraPermissions()
        {
            return await RequestPermission<Permissions.Camera>();
        }

        /// <summary>
        /// Prompts only when the permission is not yet granted; any status other than Granted
        /// counts as refused.
        /// </summary>
        private static async Task<bool> RequestPermission<TPermission>() where TPermission : Permissions.BasePlatformPermission, new()
        {
#if !ANDROID
            // Only Android asks the user for runtime permissions.
            await Task.CompletedTask;
            return true;
#else
            var permissionStatus = await Permissions.CheckStatusAsync<TPermission>();
            if (permissionStatus != PermissionStatus.Granted)
            {
                permissionStatus = await Permissions.RequestAsync<TPermission>();
                if (permissionStatus != PermissionStatus.Granted)
                {
                    return false;
                }
            }

            return true;
#endif
        }
    }
}
