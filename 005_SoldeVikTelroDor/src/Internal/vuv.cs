using System.Collections.Generic;
using System.Linq;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The fields to validate, as a list that takes more.
/// </summary>
internal static class vuv
{
    public static List<FieldDescriptor> drps(IEnumerable<FieldDescriptor> fields) => fields?.ToList() ?? new List<FieldDescriptor>();
}
