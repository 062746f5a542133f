/*
 * Restores typed objects from binary records fetched through a codec, and every codec call here
 * uses ExportFormat.Binary. ReadObject parses a record laid out as an int64 id, an int64 count,
 * that many int64 values and then the payload. It creates an instance of the requested type and
 * calls fon.xyi on it once per stored value, in stored order.
 */
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Wraps a codec that exchanges binary data and restores typed objects from it.
  /// </summary>
  internal sealed class BinaryCodec
  {
    private Codec m_codec = SingletonHolder5194.Create(1);

    //=============================================================================
    public void Configure(Codec.HandleCallback callback)
    {
      SingletonHolder5204.xwy(m_codec, ExportFormat.Binary, callback);
    }
    //=============================================================================
    public int ProcessBytes(byte[] data, Codec.CodecContext context)
    {
      return SingletonHolder5214.xxa(m_codec, data, ExportFormat.Binary, context);
    }
    //-------------------------------------------
    public ISerializable ReadObject(Type reqInterface, Codec.CodecContext context, out int id)
    {
      id = 0;
      byte[] data = SingletonHolder5234.xxe(m_codec, ExportFormat.Binary, context);
      if (data == null)
        return null;

      using (BinaryReader binR = new BinaryReader(new MemoryStream(data)))
      {
        id = (int)binR.ReadInt64(); // get id

        // A negative id returns null without reading further, but the id is still handed back
        // through the out parameter.
        if (id < 0)
          return null;
        long storedSize = binR.ReadInt64();
        // Counts the 8-byte values left after the header; for example a 40-byte record leaves 24
        // bytes, so any count above 3 is rejected.
        long remainingEntries = (binR.BaseStream.Length - binR.BaseStream.Position) / sizeof(long);
        if (storedSize < 0 || storedSize > remainingEntries)
          throw new InvalidDataException("Record entry count does not match the record length.");
        int size = (int)storedSize;
        // ok create and read data to the int arr
        int[] pArr = new int[size];
        for (int cnt = 0; cnt < size; cnt++)
          pArr[cnt] = (int)binR.ReadInt64();

        // The type needs a public parameterless constructor, and if it does not implement
        // ISerializable the as-cast gives null.
        ISerializable result = Activator.CreateInstance(reqInterface) as ISerializable;
        for (int cnt = 0; cnt < size; cnt++)
          fon.xyi(result, binR, pArr[cnt]);

        return result;
      }
    }
    //=============================================================================
    public void Release()
    {
      CodecRegistry.Release(m_codec);
    }
    //=============================================================================
  }
}
