/*
 * Drives a Native instance set up with 7 to compute a grouping and reads back one index per item.
 * The registered accessor always returns IntPtr.Zero. Preprocess must come before
 * GetComponentsIndexes, and Dispose calls Finish.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.Algorithms.Core
{
  public class Polyline2ComponentsCore : IDisposable
  {
    /// <summary>
    /// Held in a field so the delegate stays reachable as long as this object lives.
    /// </summary>
    private Native.GetNextGeometryDelegate getNextGeometryDelegate;
    private Native _native = new Native(7);

    private IntPtr Mocker()
    {
      return IntPtr.Zero;
    }

    public Polyline2ComponentsCore()
    {
      this.getNextGeometryDelegate = new Native.GetNextGeometryDelegate(this.Mocker);
      this._native.SetAccessor(Algorithm.ConcaveHull, this.getNextGeometryDelegate);
    }

    public int Preprocess(byte[] header, Native.ProgressorHandler progressor)
    {
      return this._native.Preprocess(header, Algorithm.ConcaveHull, progressor);
    }

    public List<int> GetComponentsIndexes()
    {
      byte[] resultGeometry = this._native.GetResultGeometry(Algorithm.Clusters, (Native.ProgressorHandler) null);
      if (resultGeometry == null)
        return (List<int>) null;
      BinaryReader binaryReader = new BinaryReader((Stream) new MemoryStream(resultGeometry));
      // Each index is stored as an Int64. Trailing bytes short of eight are ignored, and each
      // value is truncated to int.
      int length = resultGeometry.Length / 8;
      List<int> intList = new List<int>(length);
      for (int index = 0; index < length; ++index)
        intList.Add((int)binaryReader.ReadInt64());
      return intList;
    }

    public void Dispose()
    {
      this._native.Finish();
    }
  }
}
