using System.Collections.Generic;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The default value of each domain field type.
/// </summary>
internal static class InstanceHolder0014
{
    public static Dictionary<DomainFieldType, object> epjb() => DomainFieldExtensions.DefaultValues;
}
