/*
 * Builds the outgoing payload for registering a device from DeviceCreationData. Id and Name are
 * copied and Type is fixed to a constant.
 */
using NorsaLix.Models.UserDevice;

namespace NorsaLix.Dtos.UserDevices
{
    public class DeviceCreationDataDto
    {
        public string? Id { get; set; }
        public string Name { get; set; } = null!;
        public string Type { get; set; } = null!;
    }

    public static class DeviceCreationDataExtensions
    {
        /// <summary>
        /// Every payload built by ToDto carries this type, whatever the source data holds.
        /// </summary>
        private const string TYPE = "Mobile";

        public static DeviceCreationDataDto ToDto(this DeviceCreationData creationData)
        {
            return new DeviceCreationDataDto
            {
                Id = creationData.Id,
                Name = creationData.Name,
                Type = TYPE
            };
        }
    }
}
