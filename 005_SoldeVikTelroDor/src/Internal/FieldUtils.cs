using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldUtils
    {
        /// <summary>
        /// Whether values of the field type can be written as the text or number of a table cell (shapes, binary, raster and XML values cannot).
        /// </summary>
        public static bool IsSupportedType(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.Geometry:
                case FieldType.Blob:
                case FieldType.Raster:
                case FieldType.XML:
                case FieldType.Unknown:
                    return false;
                default:
                    return true;
            }
        }
    }
}
