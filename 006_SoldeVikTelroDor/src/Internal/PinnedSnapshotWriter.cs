/*
 * Feeds a sequence of points to a native store one at a time through a pinned byte buffer, then
 * gathers the polygon the store returns. SetItems captures the enumerator and hands Move to the
 * store as its callback. WriteSnapshot sends a header with the extent and a caller value. Each
 * Move call serializes the next point, pins the bytes and returns their address, freeing the
 * previous pin first. BuildResult loads records until the store yields null and merges all their
 * rings into one polygon, and Dispose releases the store and the last pin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Passes points to the native store through a pinned buffer
  /// </summary>
  internal sealed class PinnedSnapshotWriter : IDisposable
  {
    #region delegate
    /// <summary>
    /// Progress notification
    /// </summary>
    /// <param name="percents"></param>
    /// <returns></returns>
    public delegate bool ProgressCallback(int percents);
    #endregion delegate

    #region private variables

    byte[] parameterToSeviceShapes;
    const long op = 1;
    ProgressCallback _telltale;
    /// <summary>
    /// Pins only the most recent buffer, so an address returned by Move stays valid only until the
    /// next Move or Dispose.
    /// </summary>
    GCHandle _handle;
    /// <summary>
    /// Held in a field so the delegate stays reachable while this writer lives, and one instance is
    /// reused across SetItems calls.
    /// </summary>
    Codec.HandleCallback _handleCallback;
    IEnumerator<Point> _enumGeom;
    StoreBase _store = new DefaultStore();

    #endregion private variables

    public PinnedSnapshotWriter()
    {
    }

    public PinnedSnapshotWriter(ProgressCallback t)
    {
      this._telltale = t;
    }

    #region methods
    private void registerCallback()
    {
      if (_handleCallback == null)
      {
        _handleCallback = new Codec.HandleCallback(Move);
      }
      _store.SetCallback(_handleCallback);
    }

    /// <summary>
    /// Sets the points to pass to the store
    /// </summary>
    /// <param name="geometryArray"></param>
    public void SetItems(IEnumerable<Point> geometryArray)
    {
      if (_enumGeom != null)
        _enumGeom.Dispose();
      _enumGeom = geometryArray.GetEnumerator();
      registerCallback();
    }

    /// <summary>
    /// Writes the header with the extent to the store
    /// </summary>
    /// <param name="value"></param>
    /// <param name="extent"></param>
    /// <returns></returns>
    public int WriteSnapshot(long value, Envelope2 extent)
    {
      // A null extent returns 0 without sending anything to the store.
      if (extent == null)
        return 0;

      // Layout is 1, 24, the four extent doubles as raw bits, then value; BinaryWriter emits each
      // long as 8 little-endian bytes, so 56 bytes in all, e.g. XMin 0.0 becomes bits 0.
      long[] header = new long[7];
      header[0] = 1L;
      header[1] = 24L;
      header[2] = BitConverter.DoubleToInt64Bits(extent.MinX);
      header[3] = BitConverter.DoubleToInt64Bits(extent.MinY);
      header[4] = BitConverter.DoubleToInt64Bits(extent.MaxX);
      header[5] = BitConverter.DoubleToInt64Bits(extent.MaxY);
      header[6] = value;

      int result;
      using (MemoryStream ms = new MemoryStream())
      using (BinaryWriter w = new BinaryWriter(ms))
      {
        for (int i = 0; i < header.Length; i++)
          w.Write(header[i]);
        result = _store.ApplyBytes(ms.ToArray(), new Codec.CodecContext(OnProgress));
      }
      return result;
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    private bool OnProgress(int percents)
    {
      return true;
    }

    /// <summary>
    /// Serializes the next point into a pinned buffer
    /// </summary>
    /// <returns>address of the buffer, or zero when no point is left</returns>
    private IntPtr Move()
    {
      // A zero address tells the caller that the points are exhausted.
      if (!_enumGeom.MoveNext())
        return IntPtr.Zero;

      Point g = _enumGeom.Current;

      using (var ms = new MemoryStream())
      using (var w = new BinaryWriter(ms))
      {
        EntryWriter.ygq(w, g);
        parameterToSeviceShapes = ms.ToArray();
      }

      // Unpinning the previous array first keeps at most one buffer pinned at a time.
      if (_handle.IsAllocated)
      {
        _handle.Free();
      }
      _handle = GCHandle.Alloc(parameterToSeviceShapes, GCHandleType.Pinned);

      return Marshal.UnsafeAddrOfPinnedArrayElement<byte>(parameterToSeviceShapes, 0);
    }

    /// <summary>
    /// Collects the rings returned by the store into a polygon
    /// </summary>
    /// <returns></returns>
    public PolygonShape BuildResult()
    {
      ISerializable record = null;
      PolygonShape polygon = new PolygonShape();
      // The loop stops on the first null, which LoadObject also returns for a record with zero
      // fields.
      while ((record = _store.LoadObject(typeof(GeometryRecord), new Codec.CodecContext(OnProgress))) != null)
      {
        foreach (Part[] ring in GeometryExtensions4.CastTo<PolygonShape>(record).Parts)
        {
          polygon.AddPart(ring);
        }
      }
      return polygon;
    }

    public void ReleaseStore()
    {
      if (_store != null)
        _store.Dispose();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing false nothing is released.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (disposing)
      {
        ReleaseStore();
        if (_handle.IsAllocated)
        {
          _handle.Free();
        }
      }
    }

    #endregion methods
  }
}
