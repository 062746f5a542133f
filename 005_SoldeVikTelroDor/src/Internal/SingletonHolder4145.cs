using System.Collections.Generic;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The field types a domain may take.
/// </summary>
internal static class SingletonHolder4145
{
    public static IList<DomainFieldType> cyqa() => DomainFieldExtensions.DomainFieldTypes;
}
