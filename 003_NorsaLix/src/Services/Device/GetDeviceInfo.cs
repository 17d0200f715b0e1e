/*
 * Returns the MAUI device name; subclasses must supply the device ID.
 */
using Microsoft.Maui.Devices;

namespace NorsaLix.Services.Device;

public abstract class GetDeviceInfo : IGetDeviceInfo
{
    public abstract string GetDeviceID();
    public string GetDeviceName()
    {
        return DeviceInfo.Current.Name;
    }
}
