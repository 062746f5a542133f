using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder21712
{
    public static int dtmy(IReadOnlyList<Field> fields) => fields.Count;
}
