/*
 * Expresses a user-device update as a JSON Patch document over a shape that has the single field
 * Enabled.
 */
using NorsaLix.Models.UserDevice;
using System.Linq.Expressions;
using SystemTextJsonPatch;

namespace NorsaLix.Dtos.UserDevices
{
    public class UserDeviceUpdateBaseDto
    {
        public bool Enabled { get; set; }
    }

    public class UserDeviceUpdateDataDto : JsonPatchDocument<UserDeviceUpdateBaseDto> 
    {
    }

    public static class UserDeviceUpdateExtensions
    {
        public static UserDeviceUpdateDataDto ToDto(this UserDeviceUpdateData updateData)
        {
            var dto = new UserDeviceUpdateDataDto();

            // Adds a single replace operation for Enabled. SerializerHelper.Serialize writes only
            // the operations list of such a document.
            dto.Replace(d => d.Enabled, updateData.Enabled);

            return dto;
        }
    }
}
