/*
 * Data classes for an instrument record, its edit and delete permissions, the small code-and-name
 * lookup records, and the payload of fields sent on an update. Instrument and Permissions compare
 * by value: two instances are equal when every property matches, and the nested Permissions is
 * compared through its own Equals. Hash codes use fewer inputs than Equals, so equal objects
 * always hash alike while unequal ones may collide. None of the classes validates or normalises
 * its values, and a string property that is not set, nullable or not, stays null.
 */
namespace NorsaLix.Models.Instruments
{
    /// <summary>
    /// Mutable, so an instance kept as a dictionary key or set member must keep its Id unchanged
    /// while stored, because the hash comes from Id alone.
    /// </summary>
    public class Instrument : IEquatable<Instrument?>
    {
        public string? Id { get; set; }
        public string? Code { get; set; }
        public string? Identification { get; set; }
        public string? Designation { get; set; }
        public string? Type { get; set; }
        public string? ExplicitDesignation { get; set; }
        public string? FullDesignation { get; set; }
        public string? Status { get; set; }
        public string? UsageStatus { get; set; }
        public string UsageStatusColor { get; set; }
        public string Location { get; set; }
        public string TemporaryLocation { get; set; }
        public string CurrentLocation { get; set; }
        public string Manager { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerReference { get; set; }
        public string? SerialNumber { get; set; }
        public string? Comment { get; set; }
        public string? ReadoutMode { get; set; }
        public string? Particularity { get; set; }
        public string InstrumentCode { get; set; }
        public string? FixedAssetNumber { get; set; }
        public string? Supplier { get; set; }
        public double PurchasePrice { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public bool IsSigned { get; set; } = false;
        /// <summary>
        /// New instances start unsigned and with a Permissions object that allows both edit and
        /// delete; Permissions can still be set to null, and the static object.Equals used in
        /// Equals handles that, treating two nulls as equal.
        /// </summary>
        public Permissions? Permissions { get; set; } = new Permissions();

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Neither class overloads ==, so this is a reference comparison that short-cuts an
            // instance compared with itself.
            if (this == obj)
            {
                return true;
            }
            // The runtime types must match exactly, so an instance of a subclass never equals a
            // base Instrument even with the same values.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals(obj as Instrument);
        }

        public bool Equals(Instrument? other)
        {
            // Strings compare by content and two nulls count as equal; PurchasePrice uses double
            // ==, so a NaN price never matches, not even itself.
            if (other != null
                && Id == other.Id
                && Code == other.Code
                && Identification == other.Identification
                && Designation == other.Designation
                && Type == other.Type
                && ExplicitDesignation == other.ExplicitDesignation
                && FullDesignation == other.FullDesignation
                && Status == other.Status
                && UsageStatus == other.UsageStatus
                && UsageStatusColor == other.UsageStatusColor
                && Location == other.Location
                && TemporaryLocation == other.TemporaryLocation
                && CurrentLocation == other.CurrentLocation
                && Manager == other.Manager
                && Manufacturer == other.Manufacturer
                && ManufacturerReference == other.ManufacturerReference
                && SerialNumber == other.SerialNumber
                && Comment == other.Comment
                && ReadoutMode == other.ReadoutMode
                && Particularity == other.Particularity
                && InstrumentCode == other.InstrumentCode
                && FixedAssetNumber == other.FixedAssetNumber
                && Supplier == other.Supplier
                && PurchasePrice == other.PurchasePrice 
                && PurchaseDate == other.PurchaseDate
                && Equals(Permissions, other.Permissions)
                && IsSigned == other.IsSigned)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Only Id feeds the hash, which stays consistent with Equals because equal instances
            // share an Id; instances that differ only in other fields share a hash and are told
            // apart by Equals.
            return HashCode.Combine(Id);
        }
    }

    /// <summary>
    /// Both rights default to true, so a Permissions that is never filled in allows editing and
    /// deletion.
    /// </summary>
    public class Permissions : IEquatable<Permissions?>
    {
        public bool CanEdit { get; set; } = true;
        public bool CanDelete { get; set; } = true;

        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals(obj as Permissions);
        }

        public bool Equals(Permissions? other)
        {
            return other != null && other.CanEdit == CanEdit && other.CanDelete == CanDelete;
        }

        public override int GetHashCode()
        {
            // Both flags feed the hash, exactly the values Equals compares.
            return HashCode.Combine(CanEdit, CanDelete);
        }
    }

    public class InstrumentLocation
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
    }

    public class InstrumentManager
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
    }

    public class InstrumentManufacturer
    {
        public string? MeasurementDomain { get; set; }
        public string? Name { get; set; }
    }

    public class InstrumentManufacturerReference
    {
        public string? Designation { get; set; }
        public string? Type { get; set; }
        public string? Manufacturer { get; set; }
        public string? Name { get; set; }
    }

    public class InstrumentStatus
    {
        public string? Name { get; set; }
    }

    /// <summary>
    /// Carries the subset of Instrument fields sent on update; it has no Equals override, so
    /// instances compare by reference.
    /// </summary>
    public class InstrumentUpdateData
    {
        public string? Id { get; set; }
        public string UsageStatus { get; set; }
        public string Location { get; set; }
        public string TemporaryLocation { get; set; }
        public string Manager { get; set; }
        public string Status { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturerReference { get; set; }
        public string? SerialNumber { get; set; }
        public string Comment { get; set; }

    }

    public class InstrumentUsageStatus
    {
        public string Name { get; set; }
    }
}
