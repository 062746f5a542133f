using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal static class ToolConverting
{
    public static List<Segment> ConvertSegmentCollection(ReadOnlySegmentCollection part) => part.ToList();
}
