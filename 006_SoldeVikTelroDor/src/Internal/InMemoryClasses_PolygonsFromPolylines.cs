/*
 * Holds plain settings records, a linear interpolation helper and three codecs built on
 * CipherContext2. Each codec builds a message in a MemoryStream through a BinaryWriter and passes
 * the stream's bytes, together with itself, to ftq.yim, judging success by the returned code.
 * Replies come back as byte arrays from ftt.yis and are parsed through a BinaryReader.
 * FeatureCodec and GeometryCodec3 also hold an enumerator, set through SetSource or SetItems, from
 * which GetAdditionalData encodes one item per call. Callers set the flags, sequence or record,
 * call TryWrite, then call Read or Enumerate until it returns null, and finally call Dispose.
 */
namespace SoldeVik.TelroDor.Internal;
internal sealed class CurveSettings
{
	private Envelope2 source;

	private NativeGeometry target;

	private double minValue;

	private long stepCount;

	private double maxValue;

	public Envelope2 Source
	{
		get
		{
			return source;
		}
		set
		{
			source = value;
		}
	}

	public NativeGeometry Target
	{
		get
		{
			return target;
		}
		set
		{
			target = value;
		}
	}

	public double MinValue
	{
		get
		{
			return minValue;
		}
		set
		{
			minValue = value;
		}
	}

	public long StepCount
	{
		get
		{
			return stepCount;
		}
		set
		{
			stepCount = value;
		}
	}

	public double MaxValue
	{
		get
		{
			return maxValue;
		}
		set
		{
			maxValue = value;
		}
	}
}
internal static class Interpolator
{
	/// <summary>
	/// Returns start plus fraction times the span, so fraction 0.25 between 10 and 20 gives 0.25 ×
	/// 10 + 10 = 12.5. Fractions outside 0 to 1 extrapolate past either end, and a start equal to
	/// end always returns start.
	/// </summary>
	internal static double Lerp(double fraction, double start, double end)
	{
		double num = fraction * (end - start);
		return num + start;
	}
}
internal sealed class LayerEntry
{
	private Envelope2 identifier;

	private Size geometry;

	private Point attributes;

	private bool isVisible;

	public Envelope2 Identifier
	{
		get
		{
			return identifier;
		}
		set
		{
			identifier = value;
		}
	}

	public Size Geometry
	{
		get
		{
			return geometry;
		}
		set
		{
			geometry = value;
		}
	}

	public Point Attributes
	{
		get
		{
			return attributes;
		}
		set
		{
			attributes = value;
		}
	}

	public bool IsVisible
	{
		get
		{
			return isVisible;
		}
		set
		{
			isVisible = value;
		}
	}
}
/// <summary>
/// Uses the base pair Channel 6 and ExportFormat 10, where IndexCodec uses 7 and 11 and
/// GeometryCodec3 uses 3 and 6.
/// </summary>
internal sealed class FeatureCodec : CipherContext2
{
	private const long Version = 1L;

	private RenderFlags renderFlags;

	private System.Collections.Generic.IEnumerator<Point> points;

	private long sequence;

	private bool disposed;

	public FeatureCodec(ProgressNotifier progress = null)
		: base((Channel)6, (ExportFormat)10, progress)
	{
	}

	public void SetRenderFlags(RenderFlags flags)
	{
		renderFlags = flags;
	}

	public void SetSequence(long value)
	{
		sequence = value;
	}

	/// <summary>
	/// Hands any enumerator it already holds to EnumeratorDisposer.nfj before taking a new one from
	/// the source. Repeated calls therefore do not leave the old enumerator open.
	/// </summary>
	public void SetSource(System.Collections.Generic.IEnumerable<Point> source)
	{
		System.Collections.Generic.IEnumerator<Point> enumerator = points;
		if (enumerator != null)
		{
			EnumeratorDisposer.nfj(enumerator);
		}
		points = SingletonHolder3444.GetEnumerator(source);
	}

	/// <summary>
	/// Returns true only when ftq.yim returns exactly 0. Both the writer and the stream are handed
	/// to nfj in finally blocks, even when building the header throws. SetRenderFlags must have
	/// been called first, because BuildHeader reads renderFlags without a null check.
	/// </summary>
	public bool TryWrite()
	{
		bool result = default(bool);
		System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
		try
		{
			System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			try
			{
				long[] data = BuildHeader();
				ftp.yik(binaryWriter, data);
				result = (ftq.yim(this, SingletonHolder0912.rwj(memoryStream)) == 0);
			}
			finally
			{
				if (binaryWriter != null)
				{
					EnumeratorDisposer.nfj(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
		return result;
	}

	/// <summary>
	/// Parses one reply from ftt.yis as a PolygonShape. Enumerate treats a null result as the end
	/// of the stream.
	/// </summary>
	public PolygonShape Read()
	{
		// No reply (the engine was cancelled or has nothing more) reads as null, as in the other readers.
		byte[] reply = ftt.yis(this);
		if (reply == null)
		{
			return null;
		}
		System.IO.MemoryStream memoryStream = ByteUtil.ToStream(reply);
		try
		{
			System.IO.BinaryReader binaryReader = SingletonHolder4082.suu(memoryStream);
			try
			{
				return fye.yro(fyd.yrm(binaryReader));
			}
			finally
			{
				if (binaryReader != null)
				{
					EnumeratorDisposer.nfj(binaryReader);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
	}

	public System.Collections.Generic.IEnumerable<PolygonShape> Enumerate()
	{
		PolygonShape shape;
		while ((shape = Read()) != null)
		{
			yield return shape;
		}
	}

	/// <summary>
	/// Lays out three longs: the literal 1, the sequence, and a flag word. IsPrimary sets 128 and
	/// IsSecondary ORs in 256, so both set gives 384 and neither gives 0.
	/// </summary>
	private long[] BuildHeader()
	{
		long[] array = new long[3] { 1L, sequence, renderFlags.IsPrimary ? 128 : 0 };
		array[2] |= renderFlags.IsSecondary ? 256 : 0;
		return array;
	}

	/// <summary>
	/// Advances the points enumerator by one on each call and encodes the current point. It returns
	/// null once njr reports no further item.
	/// </summary>
	protected override byte[] GetAdditionalData()
	{
		if (!EnumeratorMoveNext2.MoveNext(points))
		{
			return null;
		}
		return fyi.yrw(SingletonHolder3454.GetCurrent(points));
	}

	/// <summary>
	/// The disposed flag makes repeated calls return at once, so the enumerator and ftx.yja are
	/// each handled only once.
	/// </summary>
	public override void Dispose()
	{
		if (disposed)
		{
			return;
		}
		System.Collections.Generic.IEnumerator<Point> enumerator = points;
		if (enumerator != null)
		{
			EnumeratorDisposer.nfj(enumerator);
		}
		disposed = true;
		base.Dispose();
	}
}
/// <summary>
/// FeatureCodec.BuildHeader reads these two flags and maps them to the bits 128 and 256 of its
/// third header value.
/// </summary>
internal sealed class RenderFlags
{
	private bool isPrimary;

	private bool isSecondary;

	public bool IsPrimary
	{
		get
		{
			return isPrimary;
		}
		set
		{
			isPrimary = value;
		}
	}

	public bool IsSecondary
	{
		get
		{
			return isSecondary;
		}
		set
		{
			isSecondary = value;
		}
	}
}
internal sealed class IndexCodec : CipherContext2
{
	private const long Version = 1L;

	public IndexCodec(ProgressNotifier progress = null)
		: base((Channel)7, (ExportFormat)11, progress)
	{
	}

	/// <summary>
	/// Writes the literal 1 followed by the shape. A non-negative code from ftq.yim counts as
	/// success here, unlike the exact zero that TryWrite in the other codecs requires. On a
	/// negative code the method returns null.
	/// </summary>
	public System.Collections.Generic.List<int> ReadIndices(PolygonShape shape)
	{
		System.Collections.Generic.List<int> result = default(System.Collections.Generic.List<int>);
		System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
		try
		{
			System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			try
			{
				SingletonHolder1924.wxs(binaryWriter, 1L);
				fuv.ykw(binaryWriter, shape);
				if (ftq.yim(this, SingletonHolder0912.rwj(memoryStream)) >= 0)
				{
					result = ReadIndexList();
				}
			}
			finally
			{
				if (binaryWriter != null)
				{
					EnumeratorDisposer.nfj(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
		return result;
	}

	/// <summary>
	/// Returns null when no reply bytes are available.
	/// </summary>
	private System.Collections.Generic.List<int> ReadIndexList()
	{
		System.Collections.Generic.List<int> result = default(System.Collections.Generic.List<int>);
		byte[] array = ftt.yis(this);
		if (array == null)
		{
			return null;
		}
		System.IO.MemoryStream memoryStream = ByteUtil.ToStream(array);
		try
		{
			System.IO.BinaryReader binaryReader = SingletonHolder4082.suu(memoryStream);
			try
			{
				// Assumes eight bytes per entry, so a 24-byte reply gives 3 indices. A 20-byte
				// reply gives 2, and its trailing 4 bytes are never read.
				int count = array.Length / 8;
				result = fqt.ycs(count);
				for (int i = 0; i < count; i++)
				{
					// Each value read by xeg is cast to int before it is added to the list.
					IntListOps.nvq(result, (int)SingletonHolder2774.ReadInt64(binaryReader));
				}
			}
			finally
			{
				if (binaryReader != null)
				{
					EnumeratorDisposer.nfj(binaryReader);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
		return result;
	}
}
internal sealed class GeometryCodec3 : CipherContext2
{
	private const long Version = 1L;

	private VertexRecord vertexRecord;

	private System.Collections.Generic.IEnumerator<PolygonShape> shapes;

	private bool disposed;

	public GeometryCodec3(ProgressNotifier progress = null)
		: base((Channel)3, (ExportFormat)6, progress)
	{
	}

	public void SetSource(VertexRecord record)
	{
		vertexRecord = record;
	}

	/// <summary>
	/// Hands any previous shape enumerator to nfj before replacing it, the same as
	/// FeatureCodec.SetSource does.
	/// </summary>
	public void SetItems(System.Collections.Generic.IEnumerable<PolygonShape> items)
	{
		System.Collections.Generic.IEnumerator<PolygonShape> enumerator = shapes;
		if (enumerator != null)
		{
			EnumeratorDisposer.nfj(enumerator);
		}
		shapes = fym.yse(items);
	}

	/// <summary>
	/// Wraps the BuildPayload bytes through fyo.ysi inside a second stream. Success means ftq.yim
	/// returned exactly 0.
	/// </summary>
	public bool TryWrite()
	{
		bool result = default(bool);
		System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
		try
		{
			System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			try
			{
				byte[] data = BuildPayload();
				fyo.ysi(binaryWriter, data);
				result = (ftq.yim(this, SingletonHolder0912.rwj(memoryStream)) == 0);
			}
			finally
			{
				if (binaryWriter != null)
				{
					EnumeratorDisposer.nfj(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
		return result;
	}

	/// <summary>
	/// The loop body always returns, so each call parses at most one reply. It returns null as soon
	/// as ftt.yis yields null, which ends Enumerate.
	/// </summary>
	public PolylineGeometry Read()
	{
		byte[] array = default(byte[]);
		while ((array = ftt.yis(this)) != null)
		{
			System.IO.MemoryStream memoryStream = ByteUtil.ToStream(array);
			try
			{
				System.IO.BinaryReader binaryReader = SingletonHolder4082.suu(memoryStream);
				try
				{
					return fyp.ysk(binaryReader);
				}
				finally
				{
					if (binaryReader != null)
					{
						EnumeratorDisposer.nfj(binaryReader);
					}
				}
			}
			finally
			{
				if (memoryStream != null)
				{
					EnumeratorDisposer.nfj(memoryStream);
				}
			}
		}
		return null;
	}

	public System.Collections.Generic.IEnumerable<PolylineGeometry> Enumerate()
	{
		PolylineGeometry polyline;
		while ((polyline = Read()) != null)
		{
			yield return polyline;
		}
	}

	/// <summary>
	/// The write order fixes the layout: the literal 1, three vertexRecord values, the four values
	/// taken from its Envelope2, and finally one value written through rwp. Reordering these writes
	/// changes the message layout.
	/// </summary>
	private byte[] BuildPayload()
	{
		byte[] result = default(byte[]);
		System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
		try
		{
			System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			try
			{
				SingletonHolder1924.wxs(binaryWriter, 1L);
				SingletonHolder1954.wxy(binaryWriter, fyr.yso(vertexRecord));
				SingletonHolder1954.wxy(binaryWriter, fys.ysq(vertexRecord));
				SingletonHolder1954.wxy(binaryWriter, fyt.yss(vertexRecord));
				Envelope2 shape = fyu.ysu(vertexRecord);
				SingletonHolder1954.wxy(binaryWriter, DescriptorKeyReader.GetXMin(shape));
				SingletonHolder1954.wxy(binaryWriter, FieldReader.GetYMin(shape));
				SingletonHolder1954.wxy(binaryWriter, FieldReaderA.GetXMax(shape));
				SingletonHolder1954.wxy(binaryWriter, FieldReaderB.GetYMax(shape));
				SingletonHolder0942.rwp(binaryWriter, fyv.ysw(vertexRecord));
				result = SingletonHolder0912.rwj(memoryStream);
			}
			finally
			{
				if (binaryWriter != null)
				{
					EnumeratorDisposer.nfj(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
		return result;
	}

	protected override byte[] GetAdditionalData()
	{
		if (!EnumeratorMoveNext2.MoveNext(shapes))
		{
			return null;
		}
		// Called once per shape, and returns null after the last one.
		PolygonShape pInput = fyw.ysy(shapes);
		System.IO.MemoryStream memoryStream = SingletonHolder0882.rwd();
		try
		{
			System.IO.BinaryWriter binaryWriter = fql.ycc(memoryStream);
			try
			{
				Point val = System.Linq.Enumerable.FirstOrDefault(EntryItemsReader.GetPoints(pInput));
				Point val2 = System.Linq.Enumerable.LastOrDefault(EntryItemsReader.GetPoints(pInput));
				// The closed flag is 1 only when the first and last vertices match on both the wzw
				// and wzy values. A ring that starts and ends at the same coordinates writes 1,
				// while an open line writes 0.
				bool flag = SingletonHolder2204.wzw(val) == SingletonHolder2204.wzw(val2) && SingletonHolder2214.wzy(val) == SingletonHolder2214.wzy(val2);
				SingletonHolder0942.rwp(binaryWriter, flag ? 1 : 0);
				// The closed flag, then the ygs value, then every vertex in order, form one
				// shape's record.
				SingletonHolder0942.rwp(binaryWriter, EntryKeyReader.ygs(pInput));
				Point[] vertices = EntryItemsReader.GetPoints(pInput);
				foreach (Point vertex in vertices)
				{
					fts.yiq(binaryWriter, vertex);
				}
				return SingletonHolder0912.rwj(memoryStream);
			}
			finally
			{
				if (binaryWriter != null)
				{
					EnumeratorDisposer.nfj(binaryWriter);
				}
			}
		}
		finally
		{
			if (memoryStream != null)
			{
				EnumeratorDisposer.nfj(memoryStream);
			}
		}
	}

	/// <summary>
	/// Guarded by disposed so a second call does nothing, and the shape enumerator is handed to nfj
	/// before ftx.yja runs.
	/// </summary>
	public override void Dispose()
	{
		if (disposed)
		{
			return;
		}
		System.Collections.Generic.IEnumerator<PolygonShape> enumerator = shapes;
		if (enumerator != null)
		{
			EnumeratorDisposer.nfj(enumerator);
		}
		disposed = true;
		base.Dispose();
	}
}
