/*
 * Holds one Native instance built with argument 1 and passes Algorithm.DivideOverlappingAreas on
 * every call, so the accessor, preprocessing, result reads and Finish all act on the same native
 * state. GetResultGeometry decodes each returned buffer in this order: an Int64 id, an Int64 part
 * count, one Int64 argument count per part, then the part bodies, which the caller-chosen geometry
 * type reads.
 */
using System.IO;
using SoldeVik.Algorithms.Core;
namespace SoldeVik.Algorithms.Core
{
    public class SplitOverlappingPolygons
    {
        private Native _native = new Native(1);

        public void SetAccessor(Native.GetNextGeometryDelegate getNextGeometryDelegate)
        {
            _native.SetAccessor(Algorithm.DivideOverlappingAreas, getNextGeometryDelegate);
        }

        public int Preprocess(byte[] header, SoldeVik.Algorithms.Core.Native.ProgressorHandler progressor)
        {
            return _native.Preprocess(header, Algorithm.DivideOverlappingAreas, progressor);
        }
        
        public IXTGeometry GetResultGeometry(System.Type type, Native.ProgressorHandler progressor, out int oid)
        {
            // oid stays 0 when the native call returns no buffer, so a null result with oid 0
            // means nothing was returned.
            oid = 0;
            var resultBytes = _native.GetResultGeometry(Algorithm.DivideOverlappingAreas, progressor);
            if (resultBytes == null)
                return null;

            var reader = new BinaryReader(new MemoryStream(resultBytes));
            oid = (int)reader.ReadInt64();

            // A negative id ends the read with a null geometry, but that id is still passed out
            // through oid.
            if (oid < 0)
                return null;
                
            var subgeometryCount = (int)reader.ReadInt64();
            var argumentCounts = new int[subgeometryCount];

            for (int i = 0; i < subgeometryCount; i++)
            {
                argumentCounts[i] = (int)reader.ReadInt64();
            }

            // type needs a parameterless constructor and must implement IXTGeometry; each part is
            // deserialized with its own count, e.g. counts [4,5] mean two Deserialize calls, first
            // with 4 and then with 5.
            var result = System.Activator.CreateInstance(type) as IXTGeometry;
            for (int i = 0; i < subgeometryCount; i++)
            {
                result.Deserialize(reader, argumentCounts[i]);
            }

            return result;
        }

        public void Finish()
        {
            _native.Finish();
        }
    }
}
