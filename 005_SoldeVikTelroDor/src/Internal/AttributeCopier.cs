using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class AttributeCopier
{
    public static void Copy(RowBuffer buffer, IList<int> sourceIndexes, Feature source, IReadOnlyList<Field> fields)
    {
        for (int i = 0; i < fields.Count && i < sourceIndexes.Count; i++)
        {
            int sourceIndex = sourceIndexes[i];
            if (sourceIndex >= 0 && fields[i].IsEditable && fields[i].FieldType != FieldType.Geometry)
                buffer[i] = source[sourceIndex];
        }
    }
}
