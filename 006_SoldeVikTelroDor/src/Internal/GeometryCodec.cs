/*
 * Writes a point stream and a header through the base CipherContext2 channel, and reads polyline
 * geometries back from it. WriteHeader packs eight longs (a leading 1, the flags 24, the four
 * extent bounds, the reserved field and the tolerance) into a memory buffer and passes the bytes
 * to ftq.yim; a negative result becomes an exception. GetAdditionalData serializes one point per
 * call from the enumerator stored by SetPointSource, so SetPointSource must run before it is first
 * called. Extent and tolerance should be set before WriteHeader, because the header copies their
 * values at that moment.
 */
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class GeometryCodec : CipherContext2
  {
    private const long HeaderVersion = 1;
    private IEnumerator<TaggedItem<Point>> pointSource;
    private int reserved;
    private double tolerance;
    private Envelope2 extent;
    private bool disposed;

    /// <summary>Initializes a new instance of the <see cref="T:SoldeVik.TelroDor.Internal.GeometryCodec" /> class.</summary>
    public GeometryCodec(ProgressNotifier notifier = null)
      : base(Channel.Default, ExportFormat.Geometry, notifier)
    {
    }

    public void SetTolerance(double tolerance) => this.tolerance = tolerance;

    public void SetExtent(Envelope2 extent) => this.extent = extent;

    public void SetExtentBounds(double xMin, double yMin, double xMax, double yMax)
    {
      this.extent = SingletonHolder2194.CreateEnvelope(xMin, yMin, xMax, yMax);
    }

    public void SetPointSource(IEnumerable<TaggedItem<Point>> points)
    {
      // Only the latest enumerator is kept, so any earlier one is disposed before it is replaced.
      this.pointSource?.Dispose();
      this.pointSource = points.GetEnumerator();
    }

    public void WriteHeader()
    {
      using (MemoryStream memoryStream = SingletonHolder0882.rwd())
      {
        using (BinaryWriter binaryWriter = fql.ycc(memoryStream))
        {
          long[] header = this.BuildHeader();
          ftp.yik(binaryWriter, header);
          // A negative status code is turned into an exception; zero or positive results are
          // accepted.
          int result = ftq.yim(this, SingletonHolder0912.rwj(memoryStream));
          if (result < 0)
            throw ChannelErrorFactory.Create(result);
        }
      }
    }

    protected override byte[] GetAdditionalData()
    {
      // Each call consumes exactly one point, and null is returned once the enumerator is
      // exhausted.
      if (!this.pointSource.MoveNext())
        return (byte[]) null;
      using (MemoryStream memoryStream = SingletonHolder0882.rwd())
      {
        using (BinaryWriter binaryWriter = fql.ycc(memoryStream))
        {
          TaggedItem<Point> current = this.pointSource.Current;
          // Record layout: the item's index, the constant 1 as a long, the point value, then its
          // tag.
          SingletonHolder1924.wxs(binaryWriter, SingletonHolder4484.GetIndex(current));
          SingletonHolder1924.wxs(binaryWriter, 1L);
          EntryWriter.ygq(binaryWriter, current.Value);
          SingletonHolder1954.wxy(binaryWriter, SingletonHolder4494.GetTag(current));
          return SingletonHolder0912.rwj(memoryStream);
        }
      }
    }

    public PositionedItem<PolylineGeometry> ReadGeometry()
    {
      byte[] data = ftt.yis(this);
      if (data == null)
        return null;
      using (MemoryStream memoryStream = ByteUtil.ToStream(data))
      {
        using (BinaryReader binaryReader = SingletonHolder4082.CreateReader(memoryStream))
        {
          long num = SingletonHolder2774.ReadInt64(binaryReader);
          // Tolerance is checked on every read. Any value above zero selects
          // ToleranceGeometryReader, and zero or a negative value uses the plain GeometryReader.
          if (this.tolerance > 0.0)
            return SingletonHolder4644.CreateItem(ToleranceGeometryReader.Read(binaryReader), num);
          return SingletonHolder4644.CreateItem(GeometryReader.Read(binaryReader), num);
        }
      }
    }

    /// <summary>
    /// This is a lazy iterator that stops at the first null from ReadGeometry and drops the leading
    /// Int64 paired with each geometry.
    /// </summary>
    public IEnumerable<PolylineGeometry> EnumerateGeometries()
    {
      PositionedItem<PolylineGeometry> item;
      while ((item = this.ReadGeometry()) != null)
        yield return item.Item;
    }

    private long[] BuildHeader()
    {
      // Slot 1 holds 8 | 16 = 24. The bounds and the tolerance pass through spk, while reserved is
      // only cast to long.
      return new long[8]
      {
        1L,
        8L | 16L,
        SingletonHolder3382.spk(DescriptorKeyReader.GetXMin(this.extent)),
        SingletonHolder3382.spk(FieldReader.GetYMin(this.extent)),
        SingletonHolder3382.spk(FieldReaderA.GetXMax(this.extent)),
        SingletonHolder3382.spk(FieldReaderB.GetYMax(this.extent)),
        (long) this.reserved,
        SingletonHolder3382.spk(this.tolerance)
      };
    }

    public override void Dispose()
    {
      // The flag makes repeated calls do nothing, so the enumerator and the base are disposed
      // once.
      if (this.disposed)
        return;
      this.pointSource?.Dispose();
      this.disposed = true;
      base.Dispose();
    }

    public enum CursorState
    {
      Finished = -1, // 0xFFFFFFFF
      NotStarted = -2, // 0xFFFFFFFE
      Suspended = -3, // 0xFFFFFFFD
      Faulted = -4, // 0xFFFFFFFC
    }
  }
}
