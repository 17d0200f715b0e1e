namespace NorsaLix.Models.Instruments.Filters
{
    /// <summary>
    /// The numeric values are explicit, so the ordinals must not be reordered.
    /// </summary>
    public enum InstrumentFilterProperty
    {
        // No property: the default of a filter property that was not given.
        None = 0,
        CLIENT_CODE = 1,
        DESIGNATION = 2,
        LOCATION = 3,
        USAGE_STATUS = 4
    }
}
