/*
 * Turns accreditation type API strings into AccreditationTypes resource text, else returns them
 * unchanged.
 */
using NorsaLix.Resources.Strings.AccreditationType;

namespace NorsaLix.Views.Converters;

public class AccreditationTypeToStringConverter : APIValueToStringConverter<AccreditationTypes>
{
    
}
