/*
 * Builds a geometry query from an extent, a tolerance and a sequence of scaled point records, then
 * reads back polygon results. Serialize writes an eight-value header and passes it to the base
 * ReadGeometry, while ProvideExtraBytes supplies one record per call and returns null when the
 * sequence ends. SetExtent or SetExtentFromBounds, and SetFeatures, must be called before
 * Serialize, because the header reads extent and ProvideExtraBytes reads parts without null
 * checks.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GeometryQueryOperation : GeometryStreamReader
{
  private const long VERSION = 1;
  private IEnumerator<
    ScaledGeometryRecord<MapPoint2>
  >? parts;
  private int version;
  private double offset;
  private Envelope3? extent;
  private bool disposed;

  public GeometryQueryOperation(
    ProgressCallbackOptional? parent = null
  )
    : base((ValueKindCode)0, (FieldTypeCode)13, parent) { }

  public void SetTolerance(double offset) => this.offset = offset;

  public void SetExtent(Envelope3 extent) => this.extent = extent;

  public void SetExtentFromBounds(
    double xMin,
    double yMin,
    double xMax,
    double yMax
  )
  {
    extent = new Envelope3(xMin, yMin, xMax, yMax);
  }

  public void SetFeatures(
    IEnumerable<
      ScaledGeometryRecord<MapPoint2>
    > parts
  )
  {
    // Disposes any earlier enumerator before replacing it, so calling this again releases the
    // previous sequence.
    this.parts?.Dispose();
    this.parts = parts.GetEnumerator();
  }

  public void Serialize()
  {
    using MemoryStream ms = new();
    using BinaryWriter Writer = new(ms);

    var values = GetHeaderValues();

    Writer.WriteInt64Array(values);

    var result = ReadGeometry(ms.ToArray());

    // A negative value from ReadGeometry is treated as an engine error code and thrown.
    if (result < 0)
      throw new EngineException(result);
  }

  protected override byte[]? ProvideExtraBytes()
  {
    if (parts!.MoveNext() == false)
      return null;

    using MemoryStream memoryStream = new();
    using BinaryWriter Writer = new(memoryStream);

    var record = parts.Current;

    // Each record is laid out as id, the constant 1, the point, then its weight.
    Writer.Write(record.Id);
    Writer.Write(1L);
    Writer.WritePart(record.Geometry);
    Writer.Write(record.Weight);

    return memoryStream.ToArray();
  }

  public GeometryRecord<Polyline2>? DeserializeResult()
  {
    var bytes = ReadAllBytes();

    if (bytes == null)
      return null;

    using MemoryStream memoryStream = new(bytes);
    using BinaryReader reader = new(memoryStream);

    // A result record begins with its id, followed by the multipolygon.
    long id = reader.ReadInt64();

    return new GeometryRecord<Polyline2>(
      reader.ReadMultiPolygon(),
      id
    );
  }

  public IEnumerable<Polyline2> GetResult()
  {
    GeometryRecord<Polyline2>? record;

    // Stops at the first null from DeserializeResult, which happens once ReadAllBytes returns
    // null.
    while ((record = DeserializeResult()) != null)
      yield return record.Geometry;
  }

  private long[] GetHeaderValues()
  {
    long[] array = [VERSION, 0, 0, 0, 0, 0, 0, 0];

    // The flags 8 and 16 combine to 24, which is stored in array[1].
    long bits = 8;
    bits |= 16;

    array[1] = bits;
    // Doubles are stored as raw bit patterns so that they fit the long array exactly.
    array[2] = BitConverter.DoubleToInt64Bits(extent!.XMin);
    array[3] = BitConverter.DoubleToInt64Bits(extent.YMin);
    array[4] = BitConverter.DoubleToInt64Bits(extent.XMax);
    array[5] = BitConverter.DoubleToInt64Bits(extent.YMax);
    array[6] = version;
    array[7] = BitConverter.DoubleToInt64Bits(offset);

    return array;
  }

  public override void Dispose()
  {
    // This guard makes repeated Dispose calls do nothing.
    if (disposed)
      return;

    parts?.Dispose();

    disposed = true;

    GC.SuppressFinalize(this);
  }

  public enum EnumeratorState
  {
    Finished = -1,
    Created = -2,
    Disposed = -3,
    Faulted = -4,
  }
}
