/*
 * Carries one instrument as received from the API: identity, designation, status, location,
 * purchase details, a signed flag and per-instrument edit and delete permissions.
 */
namespace NorsaLix.Dtos.Instruments
{
    public class InstrumentDto
    {
        /// <summary>
        /// The null! initializers only silence nullable warnings. These strings stay null until the
        /// deserializer or a caller sets them.
        /// </summary>
        public string Id { get; set; } = null!;
        public string Code { get; set; } = null!;
        public string Identification { get; set; } = null!;
        public string Designation { get; set; } = null!;
        public string Type { get; set; } = null!;
        public string? ExplicitDesignation { get; set; }
        public string FullDesignation { get; set; } = null!;
        public string Status { get; set; } = null!;
        public string UsageStatus { get; set; } = null!;
        public string UsageStatusColor { get; set; } = null!;
        public string Location { get; set; } = null!;
        public string TemporaryLocation { get; set; } = null!;
        public string? CurrentLocation { get; set; }
        public string Manager { get; set; } = null!;
        public string? Manufacturer { get; set; }
        public string? ManufacturerReference { get; set; }
        public string? SerialNumber { get; set; }
        public string? Comment { get; set; }
        public string ReadoutMode { get; set; } = null!;
        public string? Particularity { get; set; }
        public string? InstrumentCode { get; set; }
        public string? FixedAssetNumber { get; set; }
        public string? Supplier { get; set; }
        public double PurchasePrice { get; set; }
        public DateTime? PurchaseDate { get; set; }
        /// <summary>
        /// A new PermissionsDto stands in when the payload has no permissions object, so both
        /// rights start granted.
        /// </summary>
        public PermissionsDto Permissions { get; set; } = new();
        public bool IsSigned { get; set; }
    }

    public class PermissionsDto
    {
        /// <summary>
        /// Both flags default to true. A payload that omits one therefore allows that action rather
        /// than denying it.
        /// </summary>
        public bool CanEdit { get; set; } = true;
        public bool CanDelete { get; set; } = true;
    }
}
