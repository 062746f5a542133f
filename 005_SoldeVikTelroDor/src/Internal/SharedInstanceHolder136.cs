using System.Collections.Generic;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets the area units a numeric parameter offers.
/// </summary>
internal static class SharedInstanceHolder136
{
    public static void SetUnitsFilter(NumericParameter parameter, IEnumerable<XtAreaUnits> units) => parameter.AvailableUnits = units;
}
