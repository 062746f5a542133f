using System.Collections.Generic;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds fields to a list.
/// </summary>
internal static class SingletonHolder2888
{
    public static void dfxz(List<FieldDescriptor> target, IEnumerable<FieldDescriptor> fields) => target.AddRange(fields);
}
