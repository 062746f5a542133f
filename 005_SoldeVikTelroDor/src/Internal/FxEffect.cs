using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

#nullable disable

/// <summary>
/// The class that passes point geometries to the native spatial context and reads the result geometry.
/// </summary>
internal sealed class NativeGeometryWriter : IDisposable
{
  #region Members

  private byte[] _data;
  private const long Version = 1;

  /// <summary>
  /// The delegate to report the progress and define if operation has to be cancelled.
  /// </summary>
  /// <param name="percents">
  /// The operation percents done.
  /// </param>
  /// <returns>
  /// A boolean value indicating if operation has to be stopped.
  /// True - continue the operation, false - stop.
  /// </returns>
  public delegate bool ProgressCallback(int percents);

  /// <summary>
  /// The PercentsDone delegate.
  /// </summary>
  private readonly ProgressCallback _percentsDone;

  private GCHandle _dataPin;
  private NativeContext.GeometryProvider _provider;
  private IEnumerator<MapPoint2> _e;
  private readonly SpatialContext _context = new();

  #endregion

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the <see cref="NativeGeometryWriter" /> class.
  /// </summary>
  public NativeGeometryWriter()
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="NativeGeometryWriter" /> class.
  /// </summary>
  /// <param name="percentsDone">
  /// The PercentsDone delegate.
  /// </param>
  public NativeGeometryWriter(ProgressCallback percentsDone)
  {
    _percentsDone = percentsDone;
  }

  #endregion

  #region Private methods

  private void CheckProgress()
  {
    _provider ??= new NativeContext.GeometryProvider(GetNextGeometry);

    _context.RegisterGeometryCallback(_provider);
  }

  #endregion

  #region public methods

  /// <summary>
  /// Sets the geometries to pass to the spatial context.
  /// </summary>
  /// <param name="geometries">
  /// The collection of points to save.
  /// </param>
  public void SetGeometries(IEnumerable<MapPoint2> geometries)
  {
    _e = geometries.GetEnumerator();
    CheckProgress();
  }

  /// <summary>
  /// Writes the envelope with its id to the spatial context.
  /// </summary>
  /// <param name="id">
  /// The id of the envelope.
  /// </param>
  /// <param name="envelope">
  /// The envelope data.
  /// </param>
  /// <returns>
  /// The result of the spatial context, or 0 if there is no envelope.
  /// </returns>
  public int WriteGeometry(long id, Envelope3 envelope)
  {
    if (envelope == null)
    {
      return 0;
    }

    var writeArray = new long[2 + 5];
    writeArray[0] = Version;
    writeArray[1] = 3 * sizeof(long);
    writeArray[2] = BitConverter.DoubleToInt64Bits(envelope.XMin);
    writeArray[3] = BitConverter.DoubleToInt64Bits(envelope.YMin);
    writeArray[4] = BitConverter.DoubleToInt64Bits(envelope.XMax);
    writeArray[5] = BitConverter.DoubleToInt64Bits(envelope.YMax);
    writeArray[6] = id;

    using var stream = new MemoryStream();
    using var writer = new BinaryWriter(stream);

    {
      for (var i = 0; i < writeArray.Length; i++)
      {
        writer.Write(writeArray[i]);
      }
    }

    return _context.ProcessBuffer(stream.ToArray(), new NativeContext.FilterCallback(GetData));
  }

  private bool GetData(int percents)
  {
    return true;
  }

  /// <summary>
  /// This method returns the address of the next serialized geometry.
  /// </summary>
  /// <returns>
  /// The address of the pinned geometry data, or zero if there are no more geometries.
  /// </returns>
  private nint GetNextGeometry()
  {
    if (_e.MoveNext() == false)
    {
      // Check if geometry is last
      return IntPtr.Zero;
    }

    var rec = _e.Current;
    using (var stream = new MemoryStream())
    using (var writer = new BinaryWriter(stream))
    {
      writer.WritePart(rec);
      _data = stream.ToArray();
    }

    if (_dataPin.IsAllocated)
    {
      _dataPin.Free();
    }

    _dataPin = GCHandle.Alloc(_data, GCHandleType.Pinned);

    return Marshal.UnsafeAddrOfPinnedArrayElement(_data, 0);
  }

  /// <summary>
  /// Reads the spatial context and returns the result geometry.
  /// </summary>
  /// <returns>
  /// The geometry.
  /// </returns>
  public Polygon2 ResolveGeometry()
  {
    IBinarySerializable payload;
    var result = new Polygon2();
    while ((payload = _context.ReadObject(typeof(GeometryPayload), new NativeContext.FilterCallback(GetData))) != null)
    {
      foreach (var parts in GeometryExtensions4.GetGeometry<Polygon2>(payload).Parts)
      {
        result.AddPart(parts);
      }
    }

    return result;
  }

  /// <summary>
  /// This method releases the spatial context.
  /// </summary>
  public void DisposeContext()
  {
    _context?.Dispose();
  }

  /// <summary>
  /// Dispose the state of environment.
  /// </summary>
  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Core dispose method.
  /// </summary>
  /// <param name="disposing">
  /// A boolean value indicating if method is called from Dispose() (disposing - True)
  /// or from bg (disposing - False)
  /// </param>
  private void Dispose(bool disposing)
  {
    if (disposing == false)
    {
      return;
    }

    DisposeContext();

    if (_dataPin.IsAllocated)
    {
      _dataPin.Free();
    }
  }

  #endregion
}

/// <summary>
/// The spatial context with the default native settings.
/// </summary>
internal sealed class DefaultSpatialContext : SpatialContext
{
  public DefaultSpatialContext()
  {
    nativeContext = new NativeContext(0);
    contextKind = (FieldTypeCode)2;
  }
}

/// <summary>
/// Wraps the native context used to exchange geometry buffers.
/// </summary>
internal class SpatialContext : IDisposable
{
  protected NativeContext nativeContext;
  protected FieldTypeCode contextKind;

  public SpatialContext()
  {
    nativeContext = new NativeContext(6);
    contextKind = (FieldTypeCode)10;
  }

  public void RegisterGeometryCallback(NativeContext.GeometryProvider provider)
  {
    nativeContext.SetProvider(contextKind, provider);
  }

  public int ProcessBuffer(byte[] data, NativeContext.FilterCallback filter)
  {
    return nativeContext.Write(data, contextKind, filter);
  }

  public IBinarySerializable ReadObject(Type type, NativeContext.FilterCallback filter)
  {
    var data = nativeContext.Read(contextKind, filter);
    if (data == null)
    {
      return null;
    }

    if (Activator.CreateInstance(type) is not IBinarySerializable result)
    {
      return null;
    }

    using var reader = new BinaryReader(new MemoryStream(data));
    var count = (int)reader.ReadInt64();
    if (count == 0)
    {
      return null;
    }

    var sizes = new int[count];
    for (var i = 0; i < count; i++)
    {
      sizes[i] = (int)reader.ReadInt64();
    }

    for (var k = 0; k < count; k++)
    {
      result.ReadContent(reader, sizes[k]);
    }

    return result;
  }

  public void Dispose()
  {
    nativeContext.Dispose();
  }
}
