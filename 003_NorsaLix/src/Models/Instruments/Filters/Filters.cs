/*
 * Models instrument list filters. Each InstrumentFilter pairs a filter property with a value and
 * an instrument count. InstrumentFilters holds a free-text search plus one collection per
 * property. Reflection over the collection properties answers whether any filter is set and
 * flattens all of them, so a new collection property is picked up there automatically.
 * GetFiltersByProperty, however, needs an explicit case for it.
 */
namespace NorsaLix.Models.Instruments.Filters
{
    public class InstrumentFilter : IEquatable<InstrumentFilter>
    {
        public InstrumentFilterProperty Property { get; set; }
        public string Value { get; set; } = null!;
        public int InstrumentsCount { get; set; }

        public bool Equals(InstrumentFilter? other)
        {
            if (other == null)
            {
                return false;
            }

            // The == operator is not overloaded here, so this is a reference check.
            if (this == other)
            {
                return true;
            }

            // Equality ignores InstrumentsCount, so the same property and value with different
            // counts compare equal. GetHashCode uses the same two fields to stay consistent.
            return Property == other.Property && string.Equals(Value, other.Value, StringComparison.InvariantCulture);
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as InstrumentFilter);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Value, Property);
        }
    }

    public class InstrumentFilters
    {
        public string? Search { get; set; }

        public ICollection<InstrumentFilter> ClientCodes { get; set; } = new List<InstrumentFilter>();
        public ICollection<InstrumentFilter> Designations { get; set; } = new List<InstrumentFilter>();
        public ICollection<InstrumentFilter> Locations { get; set; } = new List<InstrumentFilter>();
        public ICollection<InstrumentFilter> UsageStatus { get; set; } = new List<InstrumentFilter>();

        public bool HasFilters()
        {
            // Search is a string rather than an IEnumerable<InstrumentFilter>, so a text search
            // alone does not count as a filter.
            return typeof(InstrumentFilters)
                .GetProperties()
                .Where(p => !p.IsSpecialName && p.PropertyType.IsAssignableTo(typeof(IEnumerable<InstrumentFilter>)))
                .Any(p => ((IEnumerable<InstrumentFilter>)p.GetValue(this)!).Any());
        }

        public IEnumerable<InstrumentFilter> GetAllInstrumentFilters()
        {
            // Yields the filters of every collection property, one collection after another, in
            // reflection order.
            return typeof(InstrumentFilters)
                .GetProperties()
                .Where(p => !p.IsSpecialName && p.PropertyType.IsAssignableTo(typeof(IEnumerable<InstrumentFilter>)))
                .SelectMany(p => (IEnumerable<InstrumentFilter>)p.GetValue(this));
        }

        public ICollection<InstrumentFilter> GetFiltersByProperty(InstrumentFilterProperty filterProperty)
        {
            // Any value other than the four listed throws.
            return filterProperty switch
            {
                InstrumentFilterProperty.CLIENT_CODE => ClientCodes,
                InstrumentFilterProperty.DESIGNATION => Designations,
                InstrumentFilterProperty.LOCATION => Locations,
                InstrumentFilterProperty.USAGE_STATUS => UsageStatus,
                _ => throw new Exception($"Filter property '{filterProperty}' is not valid.")
            };
        }
    }
}
