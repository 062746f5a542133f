/*
 * Translates field types between ArcGIS Pro's ArcGIS.Core.Data.FieldType, the CIM esriFieldType
 * and the project's own Objects.Data.FieldType, each direction written as an extension method over
 * a switch. The two inbound conversions map the same seventeen types to same-named project members
 * and fall back to Unknown for anything else, so they never throw. The outbound conversion covers
 * those seventeen as well but throws for Unknown or any other value. A type read from either
 * ArcGIS source therefore converts back to ArcGIS unless it came out as Unknown.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal static class FieldTypeConversions2
    {
        /// <summary>
        /// Called as an extension on an ArcGIS.Core.Data.FieldType value. The mapping pairs members
        /// by name, not by numeric value, so the two enums may order or number their members
        /// differently without breaking it. For example, ArcGIS TimestampOffset gives the project's
        /// TimestampOffset.
        /// </summary>
        public static SoldeVik.TelroDor.Objects.Data.FieldType ToToolsFieldType(this ArcGIS.Core.Data.FieldType fieldType)
        {
            var result = default(SoldeVik.TelroDor.Objects.Data.FieldType);
            // Case order carries no meaning; each case matches exactly one ArcGIS member and
            // assigns the result before breaking.
            switch (fieldType)
            {
                case ArcGIS.Core.Data.FieldType.SmallInteger:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.SmallInteger;
                    break;
                case ArcGIS.Core.Data.FieldType.Geometry:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Geometry; break;
                case ArcGIS.Core.Data.FieldType.String:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.String; break;
                case ArcGIS.Core.Data.FieldType.GUID:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.GUID; break;
                case ArcGIS.Core.Data.FieldType.Single:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Single; break;
                case ArcGIS.Core.Data.FieldType.Raster:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Raster; break;
                case ArcGIS.Core.Data.FieldType.Double:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Double; break;
                case ArcGIS.Core.Data.FieldType.BigInteger:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.BigInteger; break;
                case ArcGIS.Core.Data.FieldType.GlobalID:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.GlobalID; break;
                case ArcGIS.Core.Data.FieldType.TimestampOffset:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.TimestampOffset; break;
                case ArcGIS.Core.Data.FieldType.DateOnly:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.DateOnly; break;
                case ArcGIS.Core.Data.FieldType.OID:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.OID; break;
                case ArcGIS.Core.Data.FieldType.TimeOnly:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.TimeOnly; break;
                case ArcGIS.Core.Data.FieldType.Date:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Date; break;
                case ArcGIS.Core.Data.FieldType.Blob:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Blob; break;
                case ArcGIS.Core.Data.FieldType.Integer:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Integer; break;
                case ArcGIS.Core.Data.FieldType.XML:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.XML; break;
                // Any ArcGIS value without a case here, including an integer cast to the enum that
                // names no member, becomes Unknown instead of raising an error. A type added to
                // the project enum must also be added here and in ToArcGisFieldType to survive a
                // round trip.
                default:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Unknown; break;
            }
            return result;
        }

        /// <summary>
        /// Same mapping as ToToolsFieldType, keyed on the CIM names, which carry an esriFieldType
        /// prefix; for example, esriFieldTypeGlobalID gives GlobalID. Both inbound methods list the
        /// same seventeen types, so a field described through CIM and through the data API converts
        /// to the same project type.
        /// </summary>
        public static SoldeVik.TelroDor.Objects.Data.FieldType ToToolsFieldTypeFromCim(this ArcGIS.Core.CIM.esriFieldType fieldType)
        {
            var result = default(SoldeVik.TelroDor.Objects.Data.FieldType);
            switch (fieldType)
            {
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeSmallInteger:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.SmallInteger;
                    break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeBigInteger:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.BigInteger; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeXML:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.XML; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeDateOnly:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.DateOnly; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeDate:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Date; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeOID:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.OID; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeGeometry:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Geometry; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeInteger:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Integer; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeString:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.String; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeGlobalID:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.GlobalID; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeTimeOnly:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.TimeOnly; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeSingle:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Single; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeRaster:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Raster; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeBlob:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Blob; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeGUID:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.GUID; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeTimestampOffset:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.TimestampOffset; break;
                case ArcGIS.Core.CIM.esriFieldType.esriFieldTypeDouble:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Double; break;
                // Unmatched CIM values become Unknown, the same fallback the data-API conversion
                // uses, so callers can treat both sources alike.
                default:
                    result = SoldeVik.TelroDor.Objects.Data.FieldType.Unknown; break;
            }
            return result;
        }

        /// <summary>
        /// Reverse of ToToolsFieldType. Each case returns at once, so control reaches the throw
        /// only when no case matched. Results read through either inbound method should be checked
        /// for Unknown before they are passed here.
        /// </summary>
        public static ArcGIS.Core.Data.FieldType ToArcGisFieldType(this SoldeVik.TelroDor.Objects.Data.FieldType fieldType)
        {
            switch (fieldType)
            {
                case SoldeVik.TelroDor.Objects.Data.FieldType.SmallInteger:
                    return ArcGIS.Core.Data.FieldType.SmallInteger;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Blob:
                    return ArcGIS.Core.Data.FieldType.Blob;
                case SoldeVik.TelroDor.Objects.Data.FieldType.XML:
                    return ArcGIS.Core.Data.FieldType.XML;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Integer:
                    return ArcGIS.Core.Data.FieldType.Integer;
                case SoldeVik.TelroDor.Objects.Data.FieldType.OID:
                    return ArcGIS.Core.Data.FieldType.OID;
                case SoldeVik.TelroDor.Objects.Data.FieldType.DateOnly:
                    return ArcGIS.Core.Data.FieldType.DateOnly;
                case SoldeVik.TelroDor.Objects.Data.FieldType.GUID:
                    return ArcGIS.Core.Data.FieldType.GUID;
                case SoldeVik.TelroDor.Objects.Data.FieldType.TimeOnly:
                    return ArcGIS.Core.Data.FieldType.TimeOnly;
                case SoldeVik.TelroDor.Objects.Data.FieldType.TimestampOffset:
                    return ArcGIS.Core.Data.FieldType.TimestampOffset;
                case SoldeVik.TelroDor.Objects.Data.FieldType.GlobalID:
                    return ArcGIS.Core.Data.FieldType.GlobalID;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Raster:
                    return ArcGIS.Core.Data.FieldType.Raster;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Single:
                    return ArcGIS.Core.Data.FieldType.Single;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Date:
                    return ArcGIS.Core.Data.FieldType.Date;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Double:
                    return ArcGIS.Core.Data.FieldType.Double;
                case SoldeVik.TelroDor.Objects.Data.FieldType.Geometry:
                    return ArcGIS.Core.Data.FieldType.Geometry;
                case SoldeVik.TelroDor.Objects.Data.FieldType.String:
                    return ArcGIS.Core.Data.FieldType.String;
                case SoldeVik.TelroDor.Objects.Data.FieldType.BigInteger:
                    return ArcGIS.Core.Data.FieldType.BigInteger;
            }
            // Unknown, and any other value without a case, ends here. The message uses the enum's
            // ToString, so Unknown reads as "Unknown type is not supported." and an integer that
            // names no member prints as that number.
            throw new System.ArgumentException($"{fieldType} type is not supported.");
        }
    }
}
