/*
 * Turns periodicity unit API strings into PeriodicityUnits resource text, else returns them
 * unchanged.
 */
using NorsaLix.Resources.Strings.PeriodicityUnit;

namespace NorsaLix.Views.Converters;

public class PeriodicityUnitToStringConverter : APIValueToStringConverter<PeriodicityUnits>
{

}
