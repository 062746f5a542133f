using System;
using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the exception for an enum argument outside its values.
/// </summary>
internal static class EnumArgumentFactory
{
    public static InvalidEnumArgumentException cvqe(string argumentName, int invalidValue, Type enumClass) => new InvalidEnumArgumentException(argumentName, invalidValue, enumClass);
}
