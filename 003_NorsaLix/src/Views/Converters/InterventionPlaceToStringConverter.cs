/*
 * Turns intervention place API strings into InterventionPlaces resource text, else returns them
 * unchanged.
 */
using NorsaLix.Resources.Strings.InterventionPlace;

namespace NorsaLix.Views.Converters;

public class InterventionPlaceToStringConverter : APIValueToStringConverter<InterventionPlaces>
{
    
}
