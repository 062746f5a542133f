// Stand-in for the GIS host's SDK: the operations of the host's geometry engine that the parts call.
using System.Collections.Generic;

namespace ArcGIS.Core.Geometry {
	public interface IGeometryEngine {
		bool Intersects(Geometry geometry1, Geometry geometry2);
		bool Contains(Geometry containing, Geometry contained);
		bool Crosses(Geometry geometry1, Geometry geometry2);
		bool Overlaps(Geometry geometry1, Geometry geometry2);
		bool Touches(Geometry geometry1, Geometry geometry2);
		bool Within(Geometry inner, Geometry outer);
		Geometry ImportFromJSON(JsonImportFlags flags, string jsonString);
		Geometry ImportFromJson(JsonImportFlags flags, string jsonString);
		string ExportToJSON(JsonExportFlags flags, Geometry geometry);
		string ExportToJson(JsonExportFlags flags, Geometry geometry);
		Geometry ImportFromWKB(WkbImportFlags flags, byte[] buffer, SpatialReference spatialReference);
		byte[] ExportToWKB(WkbExportFlags flags, Geometry geometry);
		MapPoint Centroid(Geometry geometry);
		MapPoint LabelPoint(Geometry geometry);
		IReadOnlyList<Geometry> MultipartToSinglePart(Geometry multipartGeometry);
		MapPoint MovePointAlongLine(Multipart multipart, double distanceAlong, bool asRatio, double offset, SegmentExtensionType extensionType);
		MapPoint QueryPointAndDistance(Multipart multipart, SegmentExtensionType extensionType, MapPoint inPoint, AsRatioOrLength asRatioOrLength,
			out double distanceAlongCurve, out double distanceFromCurve, out LeftOrRightSide whichSide);
		Geometry Boundary(Geometry geometry);
		IReadOnlyList<Geometry> Cut(Multipart multipart, Polyline cutter);
		Geometry ReverseOrientation(Multipart multipart);
		MapPoint QueryPoint(Multipart multipart, SegmentExtensionType extensionType, double distanceAlongCurve, AsRatioOrLength asRatioOrLength);
		Geometry Generalize(Geometry geometry, double maxDeviation, bool removeDegenerateParts, bool preserveCurves);
		bool IsSimpleAsFeature(Geometry geometry, bool forceIsSimple);
		Geometry SimplifyAsFeature(Geometry geometry, bool forceSimplify = false);
		Geometry Buffer(Geometry geometry, double distance);
		bool Disjoint(Geometry geometry1, Geometry geometry2);
		bool Equals(Geometry geometry1, Geometry geometry2);
		Geometry Intersection(Geometry geometry1, Geometry geometry2);
		Geometry Intersection(Geometry geometry1, Geometry geometry2, GeometryDimensionType resultDimension);
		Geometry Difference(Geometry geometry1, Geometry geometry2);
		double Area(Geometry geometry);
		bool IsSimple(Geometry geometry);
		bool Relate(Geometry geometry1, Geometry geometry2, string relateString);
		ProximityResult NearestPoint(Geometry geometry, MapPoint point);
		Geometry Move(Geometry geometry, double dx, double dy);
		Geometry Rotate(Geometry geometry, MapPoint origin, double rotationAngle);
		Geometry Densify(Geometry geometry, double maxSegmentLength);
		Geometry DensifyByDeviation(Geometry geometry, double maxDeviation);
		Geometry ProjectEx(Geometry geometry, ProjectionTransformation projectionTransformation);
		Geometry Union(IEnumerable<Geometry> geometries);
		Geometry Union(Geometry geometry1, Geometry geometry2);
		Geometry DensifyByLength(Geometry geometry, double maxSegmentLength);
		Polyline SimplifyPolyline(Polyline polyline, SimplifyType simplifyType, bool forceSimplify);
		Geometry Project(Geometry geometry, SpatialReference outputSpatialReference);
		double GeodesicLength(Geometry geometry);
		double GeodesicArea(Geometry geometry);
		Geometry SplitAtPoint(Multipart multipart, MapPoint splitPoint, bool projectOnto, bool createPart, out bool splitOccurred, out int partIndex, out int segmentIndex);
	}
}
