/*
 * Sends source polygons, each tagged with its record id, through a writer and reads the writer's
 * results back as polygons paired with those ids. Open must run first. It keeps the options that
 * ReadPolygons later uses for its Z/M flags and spatial reference, and it passes the hole setting
 * and the extent to the writer. WritePolygons submits one batch. ReadPolygons rebuilds each result
 * lazily.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

#nullable disable

internal sealed class PolygonCursor : IDisposable
{
	private readonly FeatureRecordWriter _writer;

	private ExportOptions _options;

	private bool _disposed;

	public PolygonCursor(ProgressNotifier progressNotifier)
	{
		_writer = new FeatureRecordWriter(progressNotifier);
	}

	public void Open(ExportOptions options)
	{
		// Stored for ReadPolygons, which dereferences _options, so reading before Open throws.
		_options = options;
		ExportOptions2 writerOptions = new ExportOptions2();
		writerOptions.Enabled = options.PreserveHoles;
		_writer.SetOptions(writerOptions);
		Envelope2 extent = options.Extent.ToEnvelopeData();
		_writer.SetGeometry(extent);
	}

	public void WritePolygons(IEnumerable<(Polygon Polygon, long OBJECTID)> polygons)
	{
		// The OBJECTID travels as the item's position, so each result keeps the id of the polygon
		// it came from.
		IEnumerable<PositionedItem<PolylineGeometry>> items = polygons.Select(((Polygon Polygon, long OBJECTID) p) => new PositionedItem<PolylineGeometry>(p.Polygon.ToPolygonData(), p.OBJECTID));
		_writer.SetFeatures(items);
		_writer.WriteRecord();
	}

	public IEnumerable<(Polygon Polygon, long OBJECTID)> ReadPolygons()
	{
		// Being an iterator, nothing here runs until enumeration starts, so options are read at
		// that point.
		AttributeFlags attributeFlags = AttributeFlags.None;
		// The flags combine: IncludeZ true with IncludeM false gives HasZ only, and both false
		// leaves None.
		if (_options.IncludeZ)
		{
			attributeFlags |= AttributeFlags.HasZ;
		}
		if (_options.IncludeM)
		{
			attributeFlags |= AttributeFlags.HasM;
		}
		SpatialReference spatialReference = _options.SpatialReference;
		foreach (PositionedItem<PolylineGeometry> item in _writer.GetFeatures())
		{
			long position = item.Offset;
			Polygon polygon = item.Item.ToPolygon();
			yield return (PolygonBuilderEx.CreatePolygon(polygon.Parts, attributeFlags, spatialReference), position);
		}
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
