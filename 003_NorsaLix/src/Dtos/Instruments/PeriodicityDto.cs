/*
 * Carries an intervention periodicity and maps it into a Periodicity model field by field, without
 * recalculating anything.
 */
using NorsaLix.Models.Instruments;

namespace NorsaLix.Dtos.Instruments
{
    public class PeriodicityDto
    {
        public string Id { get; set; }
        public string InterventionName { get; set; }
        public int PeriodicityValue { get; set; }
        /// <summary>
        /// The unit is a plain string, so no set of allowed units is enforced here.
        /// </summary>
        public string PeriodicityUnit { get; set; }
        public string Provider { get; set; }
        public string InterventionPlace { get; set; }
        public string AccreditationType { get; set; }
        /// <summary>
        /// The dates are nullable and may be absent. The counters below are plain ints, so a
        /// missing one reads as 0 and cannot be told apart from a real zero.
        /// </summary>
        public DateTime? LastDate { get; set; }
        public DateTime? NextDate { get; set; }
        public DateTime? NextDateAlert { get; set; }
        public DateTime? NextDateMax { get; set; }
        /// <summary>
        /// The remaining figures are taken as given rather than derived from the dates. Days and
        /// number each come in plain, Alert and Max variants, like the three next dates.
        /// </summary>
        public int RemainingDays { get; set; }
        public int RemainingDaysAlert { get; set; }
        public int RemainingDaysMax { get; set; }
        public int RemainingNumber { get; set; }
        public int RemainingNumberAlert { get; set; }
        public int RemainingNumberMax { get; set; }
        public string UsageStatusColor { get; set; }
    }

    public static class PeriodicityDtoExtensions
    {
        /// <summary>
        /// All eighteen fields are copied unchanged, so the model holds exactly what the DTO held.
        /// </summary>
        public static Periodicity ToPeriodicity(this PeriodicityDto dto)
        {
            return new Periodicity
            {
                Id = dto.Id,
                InterventionName = dto.InterventionName,
                PeriodicityValue = dto.PeriodicityValue,
                PeriodicityUnit = dto.PeriodicityUnit,
                Provider = dto.Provider,
                InterventionPlace = dto.InterventionPlace,
                AccreditationType = dto.AccreditationType,
                LastDate = dto.LastDate,
                NextDate = dto.NextDate,
                NextDateAlert = dto.NextDateAlert,
                NextDateMax = dto.NextDateMax,
                RemainingDays = dto.RemainingDays,
                RemainingDaysAlert = dto.RemainingDaysAlert,
                RemainingDaysMax = dto.RemainingDaysMax,
                RemainingNumber = dto.RemainingNumber,
                RemainingNumberAlert = dto.RemainingNumberAlert,
                RemainingNumberMax = dto.RemainingNumberMax,
                UsageStatusColor = dto.UsageStatusColor
            };
        }

        public static IEnumerable<Periodicity> ToPeriodicities(this IEnumerable<PeriodicityDto> dtos)
        {
            // Lazily yields one Periodicity per DTO, in order.
            return dtos.Select(dto => dto.ToPeriodicity());
        }
    }
}
