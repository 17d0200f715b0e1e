/*
 * Converts instrument DTOs into Instrument models by direct field copies, one at a time or over a
 * sequence, and rebuilds the nested permissions as a model object.
 */
using CommunityToolkit.Maui.Converters;
using NorsaLix.Models.Instruments;
using Permissions = NorsaLix.Models.Instruments.Permissions;

namespace NorsaLix.Dtos.Instruments
{
    public static class InstrumentDtoExtensions
    {
        /// <summary>
        /// dto.Permissions must not be null, because its two flags are read directly into a new
        /// model Permissions object. Every other field is copied unchanged.
        /// </summary>
        public static Instrument ToInstrument(this InstrumentDto dto)
        {
            return new Instrument
            {
                Id = dto.Id,
                Code = dto.Code,
                Identification = dto.Identification,
                Designation = dto.Designation,
                Type = dto.Type,
                ExplicitDesignation = dto.ExplicitDesignation,
                FullDesignation = dto.FullDesignation,
                Status = dto.Status,
                UsageStatus = dto.UsageStatus,
                UsageStatusColor = dto.UsageStatusColor,
                Location = dto.Location,
                TemporaryLocation = dto.TemporaryLocation,
                CurrentLocation = dto.CurrentLocation,
                Manager = dto.Manager,
                Manufacturer = dto.Manufacturer,
                ManufacturerReference = dto.ManufacturerReference,
                SerialNumber = dto.SerialNumber,
                Comment = dto.Comment,
                ReadoutMode = dto.ReadoutMode,
                Particularity = dto.Particularity,
                InstrumentCode = dto.InstrumentCode,
                FixedAssetNumber = dto.FixedAssetNumber,
                Supplier = dto.Supplier,
                PurchasePrice = dto.PurchasePrice,
                PurchaseDate = dto.PurchaseDate,
                Permissions = new Permissions
                {
                    CanDelete = dto.Permissions.CanDelete,
                    CanEdit = dto.Permissions.CanEdit
                },
                IsSigned = dto.IsSigned
            };
        }

        public static IEnumerable<Instrument> ToInstruments(this IEnumerable<InstrumentDto> dtos)
        {
            // The mapping is deferred and runs when the result is enumerated, so an exception from
            // a bad element surfaces there and not at this call.
            return dtos.Select(dto => dto.ToInstrument());
        }
    }
}
