/*
 * Serializes export settings and a sequence of geometries into byte blocks for the
 * GeometryStreamReader base, then reads Polyline2 results back. Callers configure it through the
 * Set methods, and SetOptions must come before TryExport, because BuildHeader dereferences
 * options. TryExport writes an 11-entry long header and passes its bytes to ReadGeometry. The
 * ProvideExtraBytes override supplies one serialized geometry per call from the enumerator set by
 * SetGeometries. GetResult repeats GetSingleResult until it yields null.
 */
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GeometryExporter2(ProgressCallbackOptional? progressCallback = null) : GeometryStreamReader(default(ValueKindCode), default(FieldTypeCode), progressCallback)
{
	private const long HeaderVersion = 1L;

	private ExportOptions5 options;

	private IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> geometries;

	private GeometryKind geometryKind;

	private long sizeHint;

	/// <summary>
	/// Null means no bounds; when set, its four coordinates fill header slots 6 to 9 and flag bit 8
	/// is set.
	/// </summary>
	private Envelope3? envelope;

	private bool disposed;

	public void SetOptions(ExportOptions5 value)
	{
		options = value;
	}

	public void SetGeometryType(GeometryKind value)
	{
		geometryKind = value;
	}

	public void SetSizeHint(long value)
	{
		sizeHint = value;
	}

	public void SetEnvelope(Envelope3? value)
	{
		envelope = value;
	}

	public void SetBounds(double xMin, double yMin, double xMax, double yMax)
	{
		envelope = SingletonHolder1104.fete(xMin, yMin, xMax, yMax);
	}

	/// <summary>
	/// Disposes any previous enumerator before taking the new one, so a second call does not leave
	/// the first enumeration open; items are pulled lazily by ProvideExtraBytes.
	/// </summary>
	public void SetGeometries(IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> value)
	{
		IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry>? enumerator = geometries;
		if (enumerator != null)
		{
			enumerator.Dispose();
		}

		geometries = value.GetEnumerator();
	}

	public bool TryExport()
	{
		bool result = default(bool);
		MemoryStream ms = new MemoryStream();
		try
		{
			BinaryWriter writer = new BinaryWriter(ms);
			try
			{
				// The header bytes are complete before ReadGeometry sees them; an exception from
				// either call propagates after both streams are disposed.
				long[] header = BuildHeader();
				InstanceHolder0337.fgae(writer, header);

				ReadGeometry(ms.ToArray());
				result = true;
			}
			finally
			{
				if (writer != null)
				{
					writer.Dispose();
				}
			}
		}
		finally
		{
			if (ms != null)
			{
				ms.Dispose();
			}
		}

		return result;
	}

	public Polyline2? GetSingleResult()
	{
		return InstanceHolder2336.fgpo(ReadAllBytes());
	}

	public IEnumerable<Polyline2> GetResult()
	{
		Polyline2? result;
		while ((result = GetSingleResult()) != null)
		{
			yield return result;
		}
	}

	/// <summary>
	/// Slots 4 and 5 are never written and stay zero. Example: Mode Begin (0), an envelope set and
	/// sizeHint 500 give flags 8 | 16 = 24 and header[10] = 500.
	/// </summary>
	private long[] BuildHeader()
	{
		long[] header = new long[11];
		header[0] = HeaderVersion;
		// An Envelope kind is recorded in the header as Polygon.
		header[1] = geometryKind == GeometryKind.Envelope
			? InstanceHolder1997.fgmy(GeometryKind.Polygon)
			: InstanceHolder1997.fgmy(geometryKind);
		header[2] = StaticInstanceHolder336.cqvm(options.Scale);

		// The SeekOrigin numeric value (Begin 0, Current 1, End 2) seeds the flag word before the
		// other bits are ORed in.
		long flags = (int)options.Mode;
		if (InstanceHolder2486.fgqs(options))
		{
			flags |= 2L;
		}

		if (InstanceHolder2496.fgqu(options))
		{
			flags |= 4L;
		}

		if (envelope != null)
		{
			flags |= 8L;
			header[6] = StaticInstanceHolder336.cqvm(InstanceHolder0168.ffyw(envelope));
			header[7] = StaticInstanceHolder336.cqvm(InstanceHolder0178.ffyy(envelope));
			header[8] = StaticInstanceHolder336.cqvm(InstanceHolder0188.ffza(envelope));
			header[9] = StaticInstanceHolder336.cqvm(InstanceHolder0198.ffzc(envelope));
		}

		// Zero or negative hints leave bit 16 unset and slot 10 at zero.
		if (sizeHint > 0L)
		{
			flags |= 16L;
			header[10] = sizeHint;
		}

		header[3] = flags;
		return header;
	}

	protected override byte[]? ProvideExtraBytes()
	{
		// SetGeometries must have been called first; returning null signals that no geometry
		// remains.
		if (!geometries.MoveNext())
		{
			return null;
		}

		SoldeVik.Algorithms.Core.Geometry.Geometry geometry = geometries.Current;
		MemoryStream ms = new MemoryStream();
		try
		{
			BinaryWriter writer = new BinaryWriter(ms);
			try
			{
				switch (geometry)
				{
				// A point is written after two leading 1 values and a multipoint after one;
				// polygons and polylines get no prefix. A geometry of any other type matches no
				// case and yields a zero-length array rather than null.
				case MapPoint2 point:
				{
					SingletonHolder83.ferc(writer, 1L);
					SingletonHolder83.ferc(writer, 1L);
					InstanceHolder0367.fgak(writer, point);
					break;
				}
				case Multipoint2 multipoint:
				{
					SingletonHolder83.ferc(writer, 1L);
					InstanceHolder0647.fgco(writer, multipoint);
					break;
				}
				case Polygon2 polygon:
				{
					InstanceHolder0657.fgcq(writer, polygon);
					break;
				}
				case Polyline2 polyline:
				{
					InstanceHolder0667.fgcs(writer, polyline);
					break;
				}
				}
				return ms.ToArray();
			}
			finally
			{
				if (writer != null)
				{
					writer.Dispose();
				}
			}
		}
		finally
		{
			if (ms != null)
			{
				ms.Dispose();
			}
		}
	}

	public override void Dispose()
	{
		// Repeat calls return early, so the enumerator and the base are released only once.
		if (disposed)
		{
			return;
		}

		IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry>? enumerator = geometries;
		if (enumerator != null)
		{
			enumerator.Dispose();
		}

		disposed = true;
		base.Dispose();
	}
}
