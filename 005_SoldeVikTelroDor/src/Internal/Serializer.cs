/*
 * Encodes a point as two little-endian doubles, X then Y, and decodes it back with Z left at 0; it
 * also saves and loads any object as JSON text files.
 */
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Serializer : IBinaryCodec<MapPoint2>
    {
        public void Write(System.IO.BinaryWriter writer, MapPoint2 value)
        {
            writer.Write(value.X);
            writer.Write(value.Y);
        }

        public MapPoint2 Read(System.IO.BinaryReader reader)
        {
            // Arguments evaluate left to right, so the first double read becomes X.
            return new MapPoint2(reader.ReadDouble(), reader.ReadDouble());
        }

        public static void SerializeObjectJSON<T>(string path, T value)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(value));
        }

        public static T GetObjectJSON<T>(string path) where T : new() =>
            System.IO.File.Exists(path) ? System.Text.Json.JsonSerializer.Deserialize<T>(System.IO.File.ReadAllText(path)) : new T();
    }
}
