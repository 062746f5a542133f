/*
 * Holds one geometry and moves it to and from binary form: the read methods each replace Geometry
 * with a value built from a BinaryReader, and the write methods emit the current geometry's
 * vertices through a shared vertex walk. Point, multipoint, polygon and polyline geometries are
 * written; any other kind yields no vertices. Polylines take a separate path in Write, which
 * writes each part's vertices in turn. Two nested reader classes carry the BinaryReader into
 * per-index coordinate selectors, so their reader field must be set before enumeration starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GeometryPayload : IBinarySerializable, IBinaryFlagReader
{
	[Serializable]
	internal sealed class PartConverterCache
	{
		/// <summary>
		/// Null until the first polyline write assigns it.
		/// </summary>
		public static Func<Segment2[], Polyline2> PartConverter;

		public static readonly PartConverterCache Instance = InstanceHolder0597.fgce();

		public PartConverterCache()
		{
		}
	}

	/// <summary>
	/// Captures a reader so that ReadCoordinate can be passed to Select as a method group.
	/// </summary>
	internal sealed class VertexReader
	{
		public System.IO.BinaryReader reader;

		public VertexReader()
		{
		}

		/// <summary>
		/// The index argument is ignored; each call makes two calls on the shared reader, so
		/// coordinates come out in stream order.
		/// </summary>
		internal MapPoint2 ReadCoordinate(int _)
		{
			return SingletonHolder92.feru(SingletonHolder1584.feww(reader), SingletonHolder1584.feww(reader));
		}
	}

	/// <summary>
	/// Same shape and body as VertexReader; it is used by Read while VertexReader is used by
	/// ReadContent.
	/// </summary>
	internal sealed class CoordinateReader
	{
		public System.IO.BinaryReader reader;

		public CoordinateReader()
		{
		}

		internal MapPoint2 ReadCoordinate(int _)
		{
			return SingletonHolder92.feru(SingletonHolder1584.feww(reader), SingletonHolder1584.feww(reader));
		}
	}

	private SoldeVik.Algorithms.Core.Geometry.Geometry geometry;

	public SoldeVik.Algorithms.Core.Geometry.Geometry Geometry
	{
		get
		{
			return geometry;
		}
		private set
		{
			geometry = value;
		}
	}

	public GeometryPayload(SoldeVik.Algorithms.Core.Geometry.Geometry geometry)
	{
		Geometry = geometry;
	}

	public GeometryPayload()
	{
	}

	/// <summary>
	/// Builds a polyline from a run of coordinates and replaces Geometry with it, whatever kind it
	/// held before.
	/// </summary>
	public void Read(System.IO.BinaryReader reader, int count)
	{
		CoordinateReader coordinateReader = InstanceHolder0517.fgbo();
		coordinateReader.reader = reader;
		// The number of coordinates read is derived from count through a helper, so it need not
		// equal count itself.
		int pointCount = SingletonHolder3839.dkvb(count);
		Polyline2 polyline = InstanceHolder0068.ffyc(Enumerable.ToArray(Enumerable.ToArray(Enumerable.Select<int, MapPoint2>(StaticInstanceHolder410.crbe(0, pointCount), coordinateReader.ReadCoordinate))));
		Geometry = polyline;
	}

	public void Write(System.IO.BinaryWriter writer)
	{
		// Selects the write path from the kind of the current geometry; kinds not listed below
		// write nothing.
		GeometryKind kind = InstanceHolder0527.fgbq(InstanceHolder0447.fgba(this));
		switch (kind)
		{
		case GeometryKind.Point:
		case GeometryKind.Multipoint:
		case GeometryKind.Polygon:
			WriteVertices(InstanceHolder0447.fgba(this), writer);
			break;
		case GeometryKind.Polyline:
		{
			// Polylines are split into parts, and each part is converted back into a polyline so
			// the shared vertex writer can walk it.
			IReadOnlyList<Segment2[]> parts = SingletonHolder1114.fetg((Polyline2)InstanceHolder0447.fgba(this));
			Func<Segment2[], Polyline2> converter = PartConverterCache.PartConverter;
			if (converter == null)
			{
				converter = (Segment2[] part) => SingletonHolder3684.ffna(part);
				PartConverterCache.PartConverter = converter;
			}
			IEnumerator<Polyline2> enumerator = SingletonHolder2554.ffei(Enumerable.Select(parts, converter));
			// The finally block hands the enumerator to its helper even when a write throws
			// part-way through.
			try
			{
				while (SingletonHolder0944.cnnb(enumerator))
				{
					WriteVertices(SingletonHolder2564.ffek(enumerator), writer);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					SingletonHolder0954.cnnd(enumerator);
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Unlike Write, this walks a polyline's vertices as a whole rather than part by part, so the
	/// output holds the same vertex values in one run.
	/// </summary>
	public void WriteGeometryBody(System.IO.BinaryWriter writer)
	{
		GeometryKind kind = InstanceHolder0527.fgbq(InstanceHolder0447.fgba(this));
		if (kind == GeometryKind.Point || kind == GeometryKind.Multipoint || kind == GeometryKind.Polygon || kind == GeometryKind.Polyline)
		{
			WriteVertices(InstanceHolder0447.fgba(this), writer);
		}
	}

	/// <summary>
	/// The first value read becomes the first point argument and the second becomes the second.
	/// </summary>
	public void ReadHeader(System.IO.BinaryReader reader)
	{
		double x = SingletonHolder1584.feww(reader);
		double y = SingletonHolder1584.feww(reader);
		MapPoint2 point = SingletonHolder92.feru(x, y);
		Geometry = point;
	}

	/// <summary>
	/// Reads exactly count coordinate pairs in order and passes the resulting array to a helper
	/// that produces the stored geometry.
	/// </summary>
	public void ReadContent(System.IO.BinaryReader reader, int count)
	{
		VertexReader vertexReader = InstanceHolder0547.fgbu();
		vertexReader.reader = reader;
		MapPoint2[] points = Enumerable.ToArray(Enumerable.Select<int, MapPoint2>(StaticInstanceHolder410.crbe(0, count), vertexReader.ReadCoordinate));
		Geometry = InstanceHolder0557.fgbw(points);
	}

	/// <summary>
	/// Layout is a leading count and its block, then a flag and a part count, then one
	/// count-prefixed block per part; each block is handed to the same helper together with this
	/// payload.
	/// </summary>
	public void ReadFooter(System.IO.BinaryReader reader)
	{
		int pointCount = (int)SingletonHolder1614.fexc(reader);
		InstanceHolder0567.fgby(this, reader, pointCount);
		long flag = SingletonHolder1614.fexc(reader);
		long partCount = SingletonHolder1614.fexc(reader);
		// Only a positive flag triggers the extra call; zero or a negative value skips it.
		if (flag > 0)
		{
			InstanceHolder0577.fgca();
		}
		// A part count of zero or less skips the loop, leaving only the leading block read.
		for (int i = 0; i < partCount; i++)
		{
			pointCount = (int)SingletonHolder1614.fexc(reader);
			InstanceHolder0567.fgby(this, reader, pointCount);
		}
	}

	/// <summary>
	/// Type tests run in a fixed order, and a point is wrapped as a one-element array.
	/// </summary>
	private static IEnumerable<MapPoint2> GetVertices(SoldeVik.Algorithms.Core.Geometry.Geometry geometry)
	{
		MapPoint2 point = geometry as MapPoint2;
		if (point != null)
		{
			return new MapPoint2[1] { point };
		}
		Multipoint2 multipoint = geometry as Multipoint2;
		if (multipoint != null)
		{
			return InstanceHolder0138.ffyq(multipoint);
		}
		Polygon2 polygon = geometry as Polygon2;
		if (polygon != null)
		{
			return InstanceHolder0138.ffyq(polygon);
		}
		Polyline2 polyline = geometry as Polyline2;
		if (polyline != null)
		{
			return InstanceHolder0138.ffyq(polyline);
		}
		// Null or unsupported geometries produce an empty sequence, so the writers emit nothing
		// for them.
		return Enumerable.Empty<MapPoint2>();
	}

	private static void WriteVertices(SoldeVik.Algorithms.Core.Geometry.Geometry geometry, System.IO.BinaryWriter writer)
	{
		IEnumerator<MapPoint2> enumerator = SingletonHolder2264.ffcc(GetVertices(geometry));
		try
		{
			while (SingletonHolder0944.cnnb(enumerator))
			{
				MapPoint2 coord = SingletonHolder2274.ffce(enumerator);
				// Each vertex is written as two values, X first and then Y.
				SingletonHolder86.feri(writer, Point2DX.ejyk(coord));
				SingletonHolder86.feri(writer, Point2DY.ejym(coord));
			}
		}
		finally
		{
			if (enumerator != null)
			{
				SingletonHolder0954.cnnd(enumerator);
			}
		}
	}

	/// <summary>
	/// The first value is read and discarded; the flag then picks which of two helpers builds the
	/// geometry from the rest of the stream.
	/// </summary>
	void IBinaryFlagReader.Read(System.IO.BinaryReader reader, bool flag)
	{
		SingletonHolder1614.fexc(reader);
		Geometry = (flag ? InstanceHolder0397.fgaq(reader) : InstanceHolder0387.fgao(reader));
	}
}
