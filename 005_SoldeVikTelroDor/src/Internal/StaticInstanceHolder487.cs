using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether a type code is a numeric type.
/// </summary>
internal static class StaticInstanceHolder487
{
    public static bool IsNumeric(TypeCode typeCode) => typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal;
}
