/*
 * Merges a set of geometries into one polygon through a writer set to the polygon stage.
 * SetContext should run before GetPolygon because it sets that stage and supplies the spatial
 * reference for the result. AddGeometries wraps and submits the input and returns the writer's
 * processing outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

#nullable disable

internal sealed class PolygonBuilder2 : IDisposable
{
	private readonly GeometryRecordWriter _writer = new GeometryRecordWriter(null);

	private SpatialReference _spatialReference;

	private bool _disposed;

	public void SetContext(ProcessingContext context)
	{
		_spatialReference = context.SpatialReference;
		_writer.SetGeometryType(Stage.Polygons);
	}

	public bool AddGeometries(IEnumerable<Geometry> geometries)
	{
		IEnumerable<NativeGeometry> nativeGeometries = geometries.Select((Geometry g) => g.ToShapeData());
		_writer.SetParts(nativeGeometries);
		return _writer.WriteRecord();
	}

	public Polygon GetPolygon()
	{
		PolylineGeometry result = _writer.ReadGeometry();
		// When the writer has no result, the caller gets null, not an empty polygon.
		if (result == null)
		{
			return null;
		}
		return PolygonWriter.Create(result.ToPolygon(), _spatialReference);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
	}

	private void Dispose(bool disposing)
	{
		if (_disposed)
		{
			return;
		}
		if (disposing)
		{
			_writer.Dispose();
		}
		_disposed = true;
	}
}
