/*
 * Serializes geometries into binary request blocks for its GeometryStreamReader base and decodes
 * the point responses that come back. SerializeGeometries sends a header built from the stored
 * extent, then the base pulls one encoded geometry at a time through ProvideExtraBytes.
 * Deserialize encodes a single point, passes it to ProcessBytes and reads three records from the
 * reply. SetSpatialReference and SetGeometries should be called before serializing, and Dispose
 * releases the geometry enumerator once.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Holds a live enumerator over the caller's geometries, which is advanced one step for each call
/// to ProvideExtraBytes.
/// </summary>
internal sealed class GeometryStreamSerializer : GeometryStreamReader
{
	private const long Version = 1L;

	private IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> geometries;

	private Envelope3 extent;

	private bool disposed;

	/// <summary>
	/// The base receives fixed kind and field codes together with the optional progress callback.
	/// </summary>
	public GeometryStreamSerializer(ProgressCallbackOptional? progress = null)
		: base((ValueKindCode)0, (FieldTypeCode)14, progress)
	{
	}

	public void SetSpatialReference(Envelope3 value)
	{
		extent = value;
	}

	/// <summary>
	/// Any previous enumerator is handed to its helper before being replaced, so calling this again
	/// restarts from the new sequence.
	/// </summary>
	public void SetGeometries(IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> value)
	{
		IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> enumerator = geometries;
		if (enumerator != null)
		{
			SingletonHolder0954.cnnd(enumerator);
		}
		geometries = InstanceHolder0607.fgcg(value);
	}

	/// <summary>
	/// Builds a header in a memory stream and passes its bytes to ReadGeometry; a negative result
	/// is turned into a thrown exception built from that code.
	/// </summary>
	public void SerializeGeometries()
	{
		MemoryStream memoryStream = StaticInstanceHolder079.cqbs();
		try
		{
			BinaryWriter binaryWriter = SingletonHolder4674.ffuq(memoryStream);
			try
			{
				// Header order is the value 1, the value 8, then four values taken from the
				// extent, each converted by the same helper before being written.
				SingletonHolder83.ferc(binaryWriter, 1L);
				SingletonHolder83.ferc(binaryWriter, 8L);
				SingletonHolder83.ferc(binaryWriter, StaticInstanceHolder336.cqvm(InstanceHolder0168.ffyw(extent)));
				SingletonHolder83.ferc(binaryWriter, StaticInstanceHolder336.cqvm(InstanceHolder0178.ffyy(extent)));
				SingletonHolder83.ferc(binaryWriter, StaticInstanceHolder336.cqvm(InstanceHolder0188.ffza(extent)));
				SingletonHolder83.ferc(binaryWriter, StaticInstanceHolder336.cqvm(InstanceHolder0198.ffzc(extent)));
				int result = ReadGeometry(StaticInstanceHolder082.cqby(memoryStream));
				if (result < 0)
				{
					throw InstanceHolder0357.fgai(result);
				}
			}
			finally
			{
				if (binaryWriter != null)
				{
					SingletonHolder0954.cnnd(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				SingletonHolder0954.cnnd(memoryStream);
			}
		}
	}

	/// <summary>
	/// Returns null when ProcessBytes gives no response; otherwise it always reads three records,
	/// each a value followed by a location.
	/// </summary>
	public GeometryRecord<MapPoint2>[]? Deserialize(MapPoint2 point)
	{
		byte[]? request = CreatePointRequest(point);
		byte[]? response = ProcessBytes(request);
		if (response == null)
		{
			return null;
		}
		MemoryStream memoryStream = StaticInstanceHolder073.cqbg(response);
		try
		{
			BinaryReader binaryReader = StaticInstanceHolder407.cray(memoryStream);
			try
			{
				GeometryRecord<MapPoint2>[] records = new GeometryRecord<MapPoint2>[3];
				for (int i = 0; i < records.Length; i++)
				{
					long value = SingletonHolder1614.fexc(binaryReader);
					MapPoint2 location = InstanceHolder0078.ffye(binaryReader);
					records[i] = SingletonHolder3654.ffmu(location, value);
				}
				return records;
			}
			finally
			{
				if (binaryReader != null)
				{
					SingletonHolder0954.cnnd(binaryReader);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				SingletonHolder0954.cnnd(memoryStream);
			}
		}
	}

	/// <summary>
	/// The request starts with a 0 tag, followed by the encoded point.
	/// </summary>
	private byte[]? CreatePointRequest(MapPoint2 point)
	{
		MemoryStream memoryStream = StaticInstanceHolder079.cqbs();
		try
		{
			BinaryWriter binaryWriter = SingletonHolder4674.ffuq(memoryStream);
			try
			{
				SingletonHolder83.ferc(binaryWriter, 0L);
				InstanceHolder0367.fgak(binaryWriter, point);
				return StaticInstanceHolder082.cqby(memoryStream);
			}
			finally
			{
				if (binaryWriter != null)
				{
					SingletonHolder0954.cnnd(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				SingletonHolder0954.cnnd(memoryStream);
			}
		}
	}

	/// <summary>
	/// Returns null once the enumerator is exhausted; otherwise it encodes the next geometry.
	/// </summary>
	protected override byte[]? ProvideExtraBytes()
	{
		if (!SingletonHolder0944.cnnb(geometries))
		{
			return null;
		}
		SoldeVik.Algorithms.Core.Geometry.Geometry geometry = InstanceHolder0637.fgcm(geometries);
		MemoryStream memoryStream = StaticInstanceHolder079.cqbs();
		try
		{
			BinaryWriter binaryWriter = SingletonHolder4674.ffuq(memoryStream);
			try
			{
				// A point is written with two leading 1 values, a multipoint with one, and
				// polygons and polylines with none before their helpers run.
				MapPoint2 point = geometry as MapPoint2;
				if (point != null)
				{
					SingletonHolder83.ferc(binaryWriter, 1L);
					SingletonHolder83.ferc(binaryWriter, 1L);
					InstanceHolder0367.fgak(binaryWriter, point);
				}
				else
				{
					Multipoint2 multipoint = geometry as Multipoint2;
					if (multipoint != null)
					{
						SingletonHolder83.ferc(binaryWriter, 1L);
						InstanceHolder0647.fgco(binaryWriter, multipoint);
					}
					else
					{
						Polygon2 polygon = geometry as Polygon2;
						if (polygon != null)
						{
							InstanceHolder0657.fgcq(binaryWriter, polygon);
						}
						else
						{
							Polyline2 polyline = geometry as Polyline2;
							if (polyline != null)
							{
								InstanceHolder0667.fgcs(binaryWriter, polyline);
							}
						}
					}
				}
				// For a geometry of any other type nothing is written here, and the stream
				// contents are returned as they stand.
				return StaticInstanceHolder082.cqby(memoryStream);
			}
			finally
			{
				if (binaryWriter != null)
				{
					SingletonHolder0954.cnnd(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				SingletonHolder0954.cnnd(memoryStream);
			}
		}
	}

	/// <summary>
	/// Guarded by the disposed flag, so repeated calls reach the base only once.
	/// </summary>
	public override void Dispose()
	{
		if (disposed)
		{
			return;
		}
		IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> enumerator = geometries;
		if (enumerator != null)
		{
			SingletonHolder0954.cnnd(enumerator);
		}
		disposed = true;
		base.Dispose();
	}
}
