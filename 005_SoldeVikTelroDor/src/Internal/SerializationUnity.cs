/*
 * Thin wrappers over a NativeContext that move binary payloads in and out and rebuild .NET objects
 * from them. NativeSerializer registers a geometry provider, writes byte arrays while folding
 * unexpected errors into EngineException, and reads a byte array back into a new instance of a
 * type the caller supplies. TupleListReader sends a writer's buffered bytes through a query and
 * parses the reply into weighted items grouped by collection index. Each class owns its context
 * and releases it through Close.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Class NativeSerializer.
    /// </summary>
    internal sealed class NativeSerializer
    {
        public enum StatusCode
        {
            Cancelled = -1,
            Failed = -2,
            Pending = -3,
            Closed = -4,
        }

        private readonly NativeContext _context;

        public NativeSerializer(ValueKindCode valueKind)
        {
            _context = new NativeContext((int)valueKind);
        }

        public void Configure(NativeContext.GeometryProvider provider)
        {
            _context.SetProvider(FieldTypeCode.Geometry, provider);
        }

        public int Execute(byte[] data, FieldTypeCode code, NativeContext.FilterCallback callback)
        {
            try
            {
                // EngineException passes through unchanged; any other exception is wrapped with
                // code -1, keeping the original as the inner exception.
                return _context.Write(data, code, callback);
            }
            catch (EngineException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new EngineException(-1, e);
            }
        }

        /// <summary>
        /// Deserializes the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="code">The field type code.</param>
        /// <param name="flag">The flag passed to the reader.</param>
        /// <param name="callback">The callback.</param>
        /// <returns></returns>
        public IBinarySerializable Read(Type type, FieldTypeCode code, bool flag, NativeContext.FilterCallback callback)
        {
            // A null payload yields null. The type needs a public parameterless constructor for
            // Activator and must implement IBinaryFlagReader, otherwise null is returned; it must
            // also implement IBinarySerializable for the final cast to succeed.
            byte[] memoryStreamAsByteArray = _context.Read(code, callback);
            if (memoryStreamAsByteArray == null)
            {
                return null;
            }

            if (Activator.CreateInstance(type) is not IBinaryFlagReader unity)
            {
                return null;
            }

            using (BinaryReader reader = new BinaryReader(new MemoryStream(memoryStreamAsByteArray)))
            {
                unity.Read(reader, flag);
            }

            return (IBinarySerializable)unity;
        }

        public void Close()
        {
            _context.Dispose();
        }
    }

    internal sealed class TupleListReader
    {
        private NativeContext _context = new NativeContext(2);

        /// <summary>
        /// Deserializes the collections written to the specified writer.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="type">The type.</param>
        /// <param name="callback">The callback.</param>
        /// <returns></returns>
        public List<Tuple<IBinarySerializable, int, double>> ReadTuples(BinaryWriter writer, Type type, NativeContext.FilterCallback callback)
        {
            // The writer's base stream must be a MemoryStream or the cast throws; its whole
            // content is sent, whatever the current position.
            byte[] memoryStreamAsByteArray = _context.Query((FieldTypeCode)7, ((MemoryStream)writer.BaseStream).ToArray(), callback);
            if (memoryStreamAsByteArray == null)
            {
                return null;
            }

            // Reply layout: an Int64 collection count, then one Int64 item count per collection,
            // then each item's header followed by a double weight.
            BinaryReader reader = new BinaryReader(new MemoryStream(memoryStreamAsByteArray));

            // Get the number of collections
            int numberOfCollections = (int)reader.ReadInt64();

            // Get the size of each collection
            int[] individualCount = new int[numberOfCollections];
            for (int i = 0; i < numberOfCollections; ++i)
            {
                individualCount[i] = (int)reader.ReadInt64();
            }

            List<Tuple<IBinarySerializable, int, double>> returnTuple = new List<Tuple<IBinarySerializable, int, double>>();

            for (int i = 0; i < numberOfCollections; ++i)
            {
                for (int j = 0; j < individualCount[i]; ++j)
                {
                    var individual = Activator.CreateInstance(type) as IBinarySerializable;

                    individual.ReadHeader(reader);
                    var weight = reader.ReadDouble();

                    // The tuple's middle value is the collection index; item counts of 2 and 1
                    // give three tuples with indices 0, 0 and 1.
                    returnTuple.Add(Tuple.Create(individual, i, weight));
                }
            }

            return returnTuple;
        }

        public void Close()
        {
            _context.Dispose();
        }
    }
}
