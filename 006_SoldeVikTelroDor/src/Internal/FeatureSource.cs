/*
 * Sends one polyline to the native engine and turns its reply into a lazy sequence of per-part
 * point entries. GetEntries serializes the geometry behind a three-long header, runs it through
 * the inherited Execute and decodes the reply. The reply holds an array of per-part counts
 * followed by that many point-and-double pairs per part. Being an iterator, nothing is sent until
 * enumeration starts.
 */
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureSource : CipherContext2
    {
        const long NATIVE_VERSION = 1L;

        public FeatureSource(ProgressNotifier notifier = null)
            : base(Channel.Native, ExportFormat.Polygons, notifier)
        {
        }

        public IEnumerable<TaggedItem<Point>> GetEntries(PolylineGeometry request)
        {
            byte[] requestData = Serialize(request);
            byte[] response = TransformBlock(requestData);
            // A null reply ends the sequence empty instead of throwing.
            if (response == null)
                yield break;

            using (var ms = new MemoryStream(response))
            using (var reader = new BinaryReader(ms))
            {
                // Counts come first, so each entry's part index follows from its position; counts
                // {2, 1} give entries with parts 0, 0 and 1.
                int[] counts = fsj.yfy(reader);
                int partCount = counts.Length;
                for (int part = 0; part < partCount; part++)
                {
                    for (int i = 0; i < counts[part]; i++)
                    {
                        Point point = reader.ReadPair();
                        double value = reader.ReadDouble();
                        yield return new TaggedItem<Point>(point, part, value);
                    }
                }
            }
        }

        byte[] Serialize(PolylineGeometry geometry)
        {
            using (var ms = new MemoryStream())
            using (var writer = new BinaryWriter(ms))
            {
                long[] header = CreateHeader();
                BinaryWriterExtensions2.WriteLongArray(writer, header);
                writer.WriteSignedCountedItems(geometry);
                return ms.ToArray();
            }
        }

        long[] CreateHeader()
        {
            // The first slot carries NATIVE_VERSION and the other two are always zero.
            return new long[] { NATIVE_VERSION, 0L, 0L };
        }
    }
}
