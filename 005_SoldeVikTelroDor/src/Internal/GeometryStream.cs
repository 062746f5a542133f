/*
 * Two serializers pass geometry to a stream engine in the base reader and read its results back.
 * Each caller sets its parameters and an input sequence, then triggers a write that sends a header
 * of 64-bit values to ReadGeometry. The base class pulls the rest of the input one item at a time
 * through ProvideExtraBytes, which advances the stored enumerator. The results are read back from
 * ReadAllBytes until it yields nothing. Dispose releases the stored enumerator and then the base,
 * once only.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GeometryResultSerializer : GeometryStreamReader
{
	/// <summary>
	/// Written as the first header value so the reader can check the layout.
	/// </summary>
	private const long STREAM_VERSION = 1L;

	private GeometryKind mGeometryType;
	private long mTolerance;

	/// <summary>
	/// Kept as a live enumerator so ProvideExtraBytes can hand out one geometry per call;
	/// SetGeometries must run before a write, since it is used without a null check.
	/// </summary>
	private IEnumerator<SoldeVik.Algorithms.Core.Geometry.Geometry> mGeometry;

	private bool mDisposedValue;

	public GeometryResultSerializer(ProgressCallbackOptional managedDataProxyParam = null)
		: base((ValueKindCode)0, (FieldTypeCode)1, managedDataProxyParam)
	{
	}

	public void SetGeometryType(GeometryKind inGeometryType)
	{
		mGeometryType = inGeometryType;
	}

	public void SetTolerance(long inTolerance)
	{
		mTolerance = inTolerance;
	}

	public void SetGeometries(IEnumerable<SoldeVik.Algorithms.Core.Geometry.Geometry> inGeometryCollection)
	{
		// Disposing the previous enumerator first means calling this again does not leak the old
		// one.
		mGeometry?.Dispose();
		mGeometry = inGeometryCollection.GetEnumerator();
	}

	public bool TryWrite()
	{
		bool result;
		using var memoryStream = new MemoryStream();
		using (var binaryWriter = new BinaryWriter(memoryStream))
		{
			var longs = Header();
			binaryWriter.WriteInt64Array(longs);
			// The header buffer is the only input sent here; the geometries come later through
			// ProvideExtraBytes, and a negative return counts as failure.
			result = ReadGeometry(memoryStream.GetBuffer()) >= 0L;
		}

		return result;
	}

	public Polyline2 ReadResult()
	{
		return Polyline2.FromBytes(ReadAllBytes());
	}

	/// <summary>
	/// Reads results lazily until ReadResult returns null, so a caller must enumerate it after
	/// TryWrite.
	/// </summary>
	public IEnumerable<Polyline2> GetResult()
	{
		Polyline2 result;
		while ((result = ReadResult()) != null)
		{
			yield return result;
		}
	}

	private long[] Header()
	{
		// Layout is version, shape code, tolerance; an unset (Null) kind falls back to the
		// Polyline code.
		long[] array = new long[3]
		{
			STREAM_VERSION,
			mGeometryType == GeometryKind.Null ? GeometryKind.Polyline.ToShapeCode() : mGeometryType.ToShapeCode(),
			mTolerance
		};
		return array;
	}

	protected override byte[] ProvideExtraBytes()
	{
		// Returning null tells the base that the input sequence is exhausted.
		if (!mGeometry.MoveNext())
		{
			return null;
		}

		SoldeVik.Algorithms.Core.Geometry.Geometry geometry = mGeometry.Current;
		using MemoryStream memoryStream = new MemoryStream();
		using (BinaryWriter output = new BinaryWriter(memoryStream))
		{
			output.WriteGeometry(geometry);
			return memoryStream.GetBuffer();
		}
	}

	public override void Dispose()
	{
		// The flag makes repeated Dispose calls release the enumerator and base only once.
		if (!mDisposedValue)
		{
			mGeometry?.Dispose();
			mDisposedValue = true;
			base.Dispose();
		}
	}
}

internal sealed class FeatureSerializer : GeometryStreamReader
{
	private const long STREAM_VERSION = 1L;

	private IEnumerator<GeometryRecord<MapPoint2>> mFeatures;

	private Envelope3 mParameters;

	private bool mDisposedValue;

	public FeatureSerializer(ProgressCallbackOptional managedDataProxyParam = null)
		: base((ValueKindCode)0, (FieldTypeCode)12, managedDataProxyParam)
	{
	}

	public void SetParameters(Envelope3 inParameters)
	{
		mParameters = inParameters;
	}

	public void SetFeatures(IEnumerable<GeometryRecord<MapPoint2>> inFeatureCollection)
	{
		mFeatures?.Dispose();
		mFeatures = inFeatureCollection.GetEnumerator();
	}

	public int WriteFeature(Polyline2 polyline)
	{
		int result;
		using (MemoryStream memoryStream = new MemoryStream())
		using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
		{
			// The header is written before the rings, so its part sizes must match the order of
			// polyline.Parts enumerated below.
			long[] data = HeaderData(polyline);
			binaryWriter.WriteInt64Array(data);
			foreach (Segment2[] parts in polyline.Parts)
			{
				for (int i = 0; i < parts.Length; i++)
				{
					binaryWriter.WriteRing(parts[i]);
				}
			}

			mFeatures.Reset();
			result = ReadGeometry(memoryStream.GetBuffer());
		}

		return result;
	}

	public IEnumerable<GeometryRecord<Polyline2>> GetResult()
	{
		GeometryRecord<Polyline2> result;
		while ((result = ReadFeature()) != null)
		{
			yield return result;
		}
	}

	private long[] HeaderData(Polyline2 polyline)
	{
		int pathCounts = polyline.PartCount;
		// Seven fixed slots plus one size per part; a polyline with 2 parts gives a 9-element
		// array.
		long[] array = new long[7 + pathCounts];
		array[0] = STREAM_VERSION;
		array[1] = 8L;
		// Envelope bounds are stored as raw double bits so they fit the long array.
		array[2] = BitConverter.DoubleToInt64Bits(mParameters.XMin);
		array[3] = BitConverter.DoubleToInt64Bits(mParameters.YMin);
		array[4] = BitConverter.DoubleToInt64Bits(mParameters.XMax);
		array[5] = BitConverter.DoubleToInt64Bits(mParameters.YMax);
		array[6] = pathCounts;
		FillPartSizes(polyline, array, 7, -1);
		return array;
	}

	private static void FillPartSizes(Polyline2 polyline, long[] data, int i, int pathCount)
	{
		foreach (Segment2[] item in polyline.Parts)
		{
			// The first part's entry is twice its segment count, so 5 segments give 10.
			data[i] = item.Length * 2 * ((i == 7) ? 1 : pathCount);
			i++;
		}
	}

	protected override byte[] ProvideExtraBytes()
	{
		if (!mFeatures.MoveNext())
		{
			return null;
		}

		GeometryRecord<MapPoint2> feature = mFeatures.Current;
		using MemoryStream memoryStream = new MemoryStream();
		using (BinaryWriter output = new BinaryWriter(memoryStream))
		{
			// Each record is its Id followed by its geometry part.
			output.Write(feature.Id);
			output.WritePart(feature.Geometry);
			return memoryStream.GetBuffer();
		}
	}

	private GeometryRecord<Polyline2> ReadFeature()
	{
		byte[] buffer = ReadAllBytes();
		if (buffer == null)
		{
			return null;
		}

		using MemoryStream memoryStream = new MemoryStream(buffer);
		using (BinaryReader binaryReader = new BinaryReader(memoryStream))
		{
			long id = binaryReader.ReadInt64();
			// A negative id carries an engine error code, which is raised as EngineException
			// instead of being returned as a record.
			if (id < 0L)
			{
				throw new EngineException((int)id);
			}

			return new GeometryRecord<Polyline2>(binaryReader.ReadMultiPolygon(), id);
		}
	}

	public override void Dispose()
	{
		if (!mDisposedValue)
		{
			mFeatures?.Dispose();
			mDisposedValue = true;
			base.Dispose();
		}
	}
}
