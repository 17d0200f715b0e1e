/*
 * Builds the outgoing payload that links a user to a device, copying the user id, device id and
 * enabled flag from UserDeviceCreationData.
 */
using NorsaLix.Models.UserDevice;

namespace NorsaLix.Dtos.UserDevices
{
    public class UserDeviceCreationDataDto
    {
        /// <summary>
        /// Both ids are nullable and copied as they are, so a null in the source is sent as null.
        /// </summary>
        public string? UserId { get; set; }
        public string? DeviceId { get; set; }
        public bool Enabled { get; set; }
    }

    public static class UserDeviceCreationDataExtensions
    {
        public static UserDeviceCreationDataDto ToDto(this UserDeviceCreationData creationData)
        {
            return new UserDeviceCreationDataDto
            {
                UserId = creationData.UserId,
                DeviceId = creationData.DeviceId,
                Enabled = creationData.Enabled
            };
        }
    }
}
