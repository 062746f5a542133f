/*
 * Abstract base describing one table field: its name, its type, a value held as object, and its
 * FieldFlags.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.DDL;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class FieldDescriptor2
    {
        public string FieldName { get; set; }
        internal SoldeVik.TelroDor.Objects.Data.FieldType FieldType { get; set; }
        internal object Value { get; set; }

        public FieldFlags Domain { get; set; }
    }
}
