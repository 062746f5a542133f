/*
 * Converts this project's geometry type values to the matching ArcGIS Core GeometryType values,
 * for code that needs the Core enumeration.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;

namespace SoldeVik.TelroDor.Internal
{
    internal static class GeometryTypeMapper
    {
        /// <summary>
        /// Called as an extension on the project's GeometryType. Six named values map one to one,
        /// and no input makes it throw.
        /// </summary>
        public static ArcGIS.Core.Geometry.GeometryType ToCoreGeometryType(this SoldeVik.TelroDor.Objects.Geometry.GeometryType geometryType)
        {
            ArcGIS.Core.Geometry.GeometryType result;

            switch (geometryType)
            {
                case Objects.Geometry.GeometryType.Point:
                    result = ArcGIS.Core.Geometry.GeometryType.Point;
                    break;
                case Objects.Geometry.GeometryType.Polyline:
                    result = ArcGIS.Core.Geometry.GeometryType.Polyline;
                    break;
                case Objects.Geometry.GeometryType.Polygon:
                    result = ArcGIS.Core.Geometry.GeometryType.Polygon;
                    break;
                case Objects.Geometry.GeometryType.Multipoint:
                    result = ArcGIS.Core.Geometry.GeometryType.Multipoint;
                    break;
                // The two names differ only in case: MultiPatch maps to the Core Multipatch
                // member.
                case Objects.Geometry.GeometryType.MultiPatch:
                    result = ArcGIS.Core.Geometry.GeometryType.Multipatch;
                    break;
                case Objects.Geometry.GeometryType.Envelope:
                    result = ArcGIS.Core.Geometry.GeometryType.Envelope;
                    break;
                // Any other value, such as one cast from an integer, yields Unknown rather than an
                // exception. Callers that need a real geometry type have to check for Unknown
                // themselves.
                default:
                    result = ArcGIS.Core.Geometry.GeometryType.Unknown;
                    break;
            }

            return result;
        }
    }
}
