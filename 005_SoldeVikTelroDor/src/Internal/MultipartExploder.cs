/*
 * Splits a multipart geometry into one polyline per segment, keeping Z and the spatial reference.
 * Any other geometry is returned unchanged.
 */
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MultipartExploder : PolylineSplitterBase
{
	public override IEnumerable<Geometry> EnumerateSplits(Geometry geometry, ICancelTracker trackr)
	{
		Multipart multipart = geometry as Multipart;
		if (multipart == null)
		{
			yield return geometry;
			yield break;
		}
		foreach (ReadOnlySegmentCollection polygon in multipart.Parts)
		{
			foreach (Segment shape in polygon)
			{
				yield return MapProcs.CreatePolylineFromSegmentsAndCurves(shape, geometry.HasZ, geometry.SpatialReference);
			}
		}
	}
}
