using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The parameters that a parameter depends on (its hosts).
/// </summary>
internal static class kpi
{
    public static IEnumerable<IParameter> cvim(IParameter parameter) => parameter.HostParameters;
}
