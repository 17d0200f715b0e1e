/*
 * Maps a received device record into the Device model through its constructor. The alias picks
 * Device from the models namespace.
 */
using NorsaLix.Models.UserDevice;
using Device = NorsaLix.Models.UserDevice.Device;

namespace NorsaLix.Dtos.UserDevices
{
    public class DeviceDto
    {
        public string Id { get; set; } = null!;
        public string Name { get; set; } = null!;
        public string Type { get; set; } = null!;
    }

    public static class DeviceExtensions
    {
        public static Device ToDevice(this DeviceDto dto)
        {
            // The three strings are passed by position, so reordering Device's constructor
            // parameters would silently swap values.
            return new Device
            (
                dto.Id,
                dto.Name,
                dto.Type
            );
        }
    }
}
