using System.Collections.Generic;
using SoldeVik.TelroDor.Tools.DomainManager;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new empty list of fields.
/// </summary>
internal static class InstanceHolder1993
{
    public static List<Field> epgn() => new List<Field>();
}
