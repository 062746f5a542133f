using System.Collections.Generic;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a field to a list.
/// </summary>
internal static class vux
{
    public static void drpw(ICollection<FieldDescriptor> fields, FieldDescriptor field) => fields.Add(field);
}
