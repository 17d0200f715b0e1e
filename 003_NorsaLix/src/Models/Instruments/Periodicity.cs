/*
 * Describes one periodic intervention schedule and derives display values from it. PeriodicityUnit
 * decides the mode: calendar units work with dates and remaining days, and other units work with
 * remaining counts. PeriodicityUnitValues lists the unit strings and tells which ones are calendar
 * units.
 */
namespace NorsaLix.Models.Instruments
{
    public class Periodicity
    {
        public string? Id { get; set; }
        public string? InterventionName { get; set; }
        public int PeriodicityValue { get; set; }
        public string? PeriodicityUnit { get; set; }
        public string? Provider { get; set; }
        public string? InterventionPlace { get; set; }
        public string? AccreditationType { get; set; }
        public DateTime? LastDate { get; set; }
        public DateTime? NextDate { get; set; }
        public DateTime? NextDateAlert { get; set; }
        public DateTime? NextDateMax { get; set; }
        public int RemainingDays { get; set; }
        public int RemainingDaysAlert { get; set; }
        public int RemainingDaysMax { get; set; }
        public int RemainingNumber { get; set; }
        public int RemainingNumberAlert { get; set; }
        public int RemainingNumberMax { get; set; }

        public string? UsageStatusColor { get; set; }

        public bool IsCalendarValue => PeriodicityUnitValues.IsCalendarValue(PeriodicityUnit);

        /// <summary>
        /// For example, unit Weeks returns RemainingDays, while unit Uses returns RemainingNumber.
        /// </summary>
        public int RemainingValue => IsCalendarValue ? RemainingDays : RemainingNumber;

        /// <summary>
        /// A null PeriodicityUnit, like any unit other than a calendar one or uses, gives an empty
        /// unit.
        /// </summary>
        public string RemainingValueUnit =>
            IsCalendarValue ? "Days" : (PeriodicityUnitValues.USES.Equals(PeriodicityUnit) ? "Uses" : string.Empty);

        /// <summary>
        /// Gives the elapsed share of the period, from 0 to 1. With 100 days from LastDate to
        /// NextDate and 25 remaining days, the result is 0.75. With a period of 10 uses and 4
        /// remaining, the result is 0.6.
        /// </summary>
        public float RemainingPercent
        {
            get
            {
                if (IsCalendarValue)
                {
                    if (!NextDate.HasValue || !LastDate.HasValue)
                    {
                        return 0;
                    }

                    // Days drops any partial day, so a gap of 99.9 days counts as 99.
                    int totalDaysNumber = (NextDate.Value - LastDate.Value).Days;
                    // This guards against division by zero and against a NextDate before LastDate.
                    if (totalDaysNumber <= 0)
                    {
                        return 0;
                    }

                    // Clamping holds an overdue period at 1: with 100 days and -5 remaining,
                    // 105/100 is cut to 1.
                    return Math.Clamp((float)(totalDaysNumber - RemainingDays) / totalDaysNumber, 0, 1);
                }
                else
                {
                    // A zero or negative period yields 0 rather than dividing by it.
                    if (PeriodicityValue <= 0)
                    {
                        return 0;
                    }

                    return Math.Clamp((float)(PeriodicityValue - RemainingNumber) / PeriodicityValue, 0, 1);
                }
            }
        }
    }

    public static class PeriodicityUnitValues
    {
        public const string DAYS = "Days";
        public const string WEEKS = "Weeks";
        public const string MONTHS = "Months";
        public const string YEARS = "Years";
        public const string ACTIVE_DAYS = "ActiveDays";
        public const string DAYS_OUT = "DaysOut";
        public const string ACTIVE_DAYS_OUT = "ActiveDaysOut";
        public const string USES = "Uses";
        public const string UNKNOWN = "Unknown";

        /// <summary>
        /// Matching is exact and case-sensitive. DaysOut, ActiveDaysOut, Uses, Unknown and null are
        /// not calendar units.
        /// </summary>
        public static bool IsCalendarValue(string periodicityUnit)
        {
            return periodicityUnit == DAYS || periodicityUnit == WEEKS || periodicityUnit == MONTHS || periodicityUnit == YEARS || periodicityUnit == ACTIVE_DAYS;
        }
    }
}
