/*
 * Wraps a Codec with a fixed export format, forwarding callbacks and byte payloads and decoding
 * fetched payloads into objects. Derived classes swap the codec and format in their constructors.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Store backed by a native codec
  /// </summary>
  internal class StoreBase : IDisposable
  {
    protected Codec nativeContext;
    protected ExportFormat format;

    public StoreBase()
    {
      // Runs before any derived constructor, which then overwrites both fields.
      nativeContext = new Codec(6);
      format = ExportFormat.Native;
    }

    public void SetCallback(Codec.HandleCallback callback)
    {
      nativeContext.SetCallback(format, callback);
    }

    public int ApplyBytes(byte[] bytes, Codec.CodecContext context)
    {
      return nativeContext.Apply(bytes, format, context);
    }

    /// <summary>
    /// Reads the next object of the given type from the store
    /// </summary>
    /// <param name="type"></param>
    /// <param name="context"></param>
    /// <returns>null when nothing is left or the type is not serializable</returns>
    public ISerializable LoadObject(Type type, Codec.CodecContext context)
    {
      byte[] data = nativeContext.Fetch(format, context);
      if (data == null)
        return null;

      ISerializable item = Activator.CreateInstance(type) as ISerializable;
      if (item == null)
        return null;

      // The payload is a long count, count longs of field ids, then the field data read in id
      // order; with count 2, bytes 0–7 hold the count and bytes 8–23 the ids.
      using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
      {
        int count = (int)reader.ReadInt64();
        // Zero fields yields null, the same result as no data.
        if (count == 0)
          return null;

        int[] fieldIds = new int[count];
        for (int i = 0; i < count; i++)
          fieldIds[i] = (int)reader.ReadInt64();

        for (int i = 0; i < count; i++)
          item.Deserialize(reader, fieldIds[i]);
      }
      return item;
    }

    public void Dispose()
    {
      nativeContext.Dispose();
    }
  }
}
