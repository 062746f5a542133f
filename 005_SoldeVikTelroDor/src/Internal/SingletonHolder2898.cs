using System.Collections.Generic;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The number of fields in a list.
/// </summary>
internal static class SingletonHolder2898
{
    public static int dfyb(ICollection<FieldDescriptor> fields) => fields.Count;
}
