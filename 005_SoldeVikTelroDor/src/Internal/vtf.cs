using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs a parameter validator.
/// </summary>
internal static class vtf
{
    public static IMessageLog drmm(Func<IParameter, IMessageLog> validator, IParameter parameter) => validator(parameter);
}
