/*
 * Maps GPX object kinds to feature kinds and checks whether a path names a GPX document.
 */
using System;
using System.IO;
using System.Xml;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
    static class GpxExtensions
    {
        internal static GpxFeatureType ToFeatureType(this GpxObjectType objectType)
        {
            switch (objectType)
            {
                case GpxObjectType.WAYPOINT:
                    return GpxFeatureType.WayPoint;
                case GpxObjectType.ROUTE:
                    return GpxFeatureType.Route;
                case GpxObjectType.TRACK:
                    return GpxFeatureType.Track;
                default:
                    // Only the three kinds above map; any other value throws.
                    throw new ArgumentException("Invalid GPX Object Type!");
            }
        }

        public static bool IsGpxText(string path)
        {
            try
            {
                // A file URI is turned into a local path for the extension test. XmlReader.Create
                // still receives the original string.
                var localPath = Uri.TryCreate(path, UriKind.Absolute, out var uri) && uri.IsFile ? uri.LocalPath : path;
                if (string.IsNullOrEmpty(localPath)) return false;
                // The comparison ignores case, so ".GPX" passes.
                if (!string.Equals(Path.GetExtension(localPath).TrimStart('.'), "gpx", StringComparison.OrdinalIgnoreCase)) return false;
                using (var xr = XmlReader.Create(path))
                {
                    if (xr.MoveToContent() != XmlNodeType.Element) return false;
                    // MoveToContent skips the declaration, comments and whitespace. The root must
                    // be named "gpx" in any case without a prefix, because Name includes one.
                    return xr.Name.ToLowerInvariant().Equals("gpx");
                }
            }
            catch { }
            return false;
        }
    }
}
