using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The short text a unit is shown by next to a value.
/// </summary>
internal static class XUnitConverter
{
    public static string GetAbbreviatedTextForUnits(Units units) => units switch
    {
        Units.Inches => "in",
        Units.Feet => "ft",
        Units.Yards => "yd",
        Units.Miles => "mi",
        Units.NauticalMiles => "nmi",
        Units.Millimeters => "mm",
        Units.Centimeters => "cm",
        Units.Meters => "m",
        Units.Kilometers => "km",
        Units.Decimeters => "dm",
        Units.Radian => "rad",
        Units.Degree => "º",
        Units.Unknown => string.Empty,
        _ => Enum.GetName(units),
    };
}
