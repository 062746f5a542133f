/*
 * GeometryJob sends a header built from the location, and the envelope if there is one, through
 * the base reader. It then hands over one serialized polyline each time the base calls
 * ProvideExtraBytes, and reads polygons back. SetInput and SetSource must come before TryWrite,
 * and GetResult after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

#nullable disable

/// <summary>
/// Passes polylines with a location header to the native context and reads the resulting polygons.
/// </summary>
internal sealed class GeometryJob : GeometryStreamReader
{
  private const long Version = 1;

  private GeometryLocation _location;
  private IEnumerator<Polyline2> _lines;
  private bool _disposed;

  public GeometryJob(ProgressCallbackOptional progress = null)
    : base((ValueKindCode)5, (FieldTypeCode)9, progress)
  {
  }

  public void SetInput(GeometryLocation location)
  {
    _location = location;
  }

  public void SetSource(IEnumerable<Polyline2> lines)
  {
    // Disposing the previous enumerator lets SetSource be called again without leaving the old one
    // open.
    _lines?.Dispose();
    _lines = lines.GetEnumerator();
  }

  public bool TryWrite()
  {
    using var stream = new MemoryStream();
    using var writer = new BinaryWriter(stream);
    var header = BuildHeader();
    writer.WriteInt64Array(header);
    // Success means ReadGeometry returned 0. This throws if SetInput was never called, because
    // BuildHeader reads _location.
    return ReadGeometry(stream.ToArray()) == 0;
  }

  public Polygon2 BuildGeometry()
  {
    return Polygon2.FromBytes(ReadAllBytes());
  }

  public IEnumerable<Polygon2> GetResult()
  {
    Polygon2 polygon;
    // The loop is lazy and stops at the first null from BuildGeometry.
    while ((polygon = BuildGeometry()) != null)
    {
      yield return polygon;
    }
  }

  /// <summary>
  /// Builds the header with the location and, if present, its envelope.
  /// </summary>
  private long[] BuildHeader()
  {
    const int offset = 4;
    var envelope = _location.Geometry;
    // Without an envelope the header is 4 longs, with index 3 left at 0. With one it is 8 longs:
    // index 3 becomes 0 | 8 = 8, followed by the four bounds.
    var length = offset;
    if (envelope != null)
    {
      length += 4;
    }

    var header = new long[length];
    header[0] = Version;
    header[1] = BitConverter.DoubleToInt64Bits(_location.X);
    header[2] = BitConverter.DoubleToInt64Bits(_location.Y);
    if (envelope == null)
    {
      return header;
    }

    header[offset - 1] |= 8;
    header[offset] = BitConverter.DoubleToInt64Bits(envelope.XMin);
    header[offset + 1] = BitConverter.DoubleToInt64Bits(envelope.YMin);
    header[offset + 2] = BitConverter.DoubleToInt64Bits(envelope.XMax);
    header[offset + 3] = BitConverter.DoubleToInt64Bits(envelope.YMax);
    return header;
  }

  protected override byte[] ProvideExtraBytes()
  {
    if (!_lines.MoveNext())
    {
      // Null marks the end of the lines. SetSource must have been called first.
      return null;
    }

    var line = _lines.Current;
    using var stream = new MemoryStream();
    using var writer = new BinaryWriter(stream);
    writer.WritePolyline(line);
    return stream.ToArray();
  }

  public override void Dispose()
  {
    // This guard makes a second Dispose call do nothing, so the base is disposed only once.
    if (_disposed)
    {
      return;
    }

    _lines?.Dispose();
    _disposed = true;
    base.Dispose();
  }
}

/// <summary>
/// The location with an optional envelope.
/// </summary>
internal sealed class GeometryLocation
{
  public Envelope3 Geometry { get; set; }

  public double X { get; set; }

  public double Y { get; set; }
}
