/*
 * Supplies the device's identifier and its name as strings.
 */
namespace NorsaLix.Services.Device
{
    public interface IGetDeviceInfo
    {
        string GetDeviceID();
        string GetDeviceName();
    }
}
