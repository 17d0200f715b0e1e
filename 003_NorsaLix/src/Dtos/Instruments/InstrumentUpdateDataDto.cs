/*
 * Builds a JSON Patch for an instrument edit, typed directly against the InstrumentUpdateData
 * model rather than a separate base DTO.
 */
using NorsaLix.Models.Instruments;
using SystemTextJsonPatch;

namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentUpdateDataDto : JsonPatchDocument<InstrumentUpdateData>
    {
    }

    public static class InstrumentUpdateDataExtensions
    {
        /// <summary>
        /// Adds nine replace operations, one per editable field, every time. Unchanged and null
        /// values are therefore included too, and the patch always holds the full set.
        /// </summary>
        public static InstrumentUpdateDataDto ToDto(this InstrumentUpdateData model)
        {
            var dto = new InstrumentUpdateDataDto();
            dto.Replace(d => d.UsageStatus, model.UsageStatus);
            dto.Replace(d => d.Location, model.Location);
            dto.Replace(d => d.TemporaryLocation, model.TemporaryLocation);
            dto.Replace(d => d.Manager, model.Manager);
            dto.Replace(d => d.Status, model.Status);
            dto.Replace(d => d.Manufacturer, model.Manufacturer);
            dto.Replace(d => d.ManufacturerReference, model.ManufacturerReference);
            dto.Replace(d => d.SerialNumber, model.SerialNumber);
            dto.Replace(d => d.Comment, model.Comment);
            return dto;
        }
    }
}
