/*
 * Maps received user-device links into UserDevice models, either one at a time or as a sequence.
 */
using NorsaLix.Models.UserDevice;

namespace NorsaLix.Dtos.UserDevices
{
    public class UserDeviceDto
    {
        public string Id { get; set; } = null!;
        public string UserId { get; set; } = null!;
        public string DeviceId { get; set; } = null!;
        public bool Enabled { get; set; }
    }

    public static class UserDeviceExtensions
    {
        public static UserDevice ToUserDevice(this UserDeviceDto dto)
        {
            // The ids go to the constructor by position. Enabled is set by the initializer after
            // construction.
            return new UserDevice
            (
                dto.Id,
                dto.UserId,
                dto.DeviceId
            )
            {
                Enabled = dto.Enabled
            };
        }

        /// <summary>
        /// Select is lazy. Nothing is converted until the result is enumerated, and each
        /// enumeration converts every dto again.
        /// </summary>
        public static IEnumerable<UserDevice> ToUserDevices(this IEnumerable<UserDeviceDto> dtos)
        {
            return dtos.Select(dto => dto.ToUserDevice());
        }
    }
}
