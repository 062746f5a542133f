using System.Collections.Generic;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A new, empty field list.
/// </summary>
internal static class SingletonHolder2868
{
    public static List<FieldDescriptor> dfxv() => new List<FieldDescriptor>();
}
