/*
 * Wraps a Native instance set up with 3 that builds polygons from polylines. Calls go SetAccessor,
 * then Preprocess, then GetResultGeometry, then Finish.
 */
using System;
using System.IO;

namespace SoldeVik.Algorithms.Core
{
  public class Polylines2Polygons
  {
    private Native _native = new Native(3);

    public void SetAccessor(Native.GetNextGeometryDelegate getNextGeometryDelegate)
    {
      this._native.SetAccessor(Algorithm.Polylines2Polygons, getNextGeometryDelegate);
    }

    public int Preprocess(byte[] header, Native.ProgressorHandler progressor)
    {
      return this._native.Preprocess(header, Algorithm.Polylines2Polygons, progressor);
    }

    public IXTGeometry GetResultGeometry(Type type, Native.ProgressorHandler progressor)
    {
      byte[] resultGeometry = this._native.GetResultGeometry(Algorithm.Polylines2Polygons, progressor);
      if (resultGeometry == null)
        return (IXTGeometry) null;
      BinaryReader binaryReader = new BinaryReader((Stream) new MemoryStream(resultGeometry));
      // type needs a parameterless constructor and must implement IXTGeometry. Otherwise the
      // instance is null and the next line throws.
      IXTGeometry instance = Activator.CreateInstance(type) as IXTGeometry;
      instance.DeserializePolygon(binaryReader);
      return instance;
    }

    public void Finish()
    {
      this._native.Finish();
    }
  }
}
