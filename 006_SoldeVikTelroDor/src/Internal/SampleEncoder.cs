/*
 * Sends a pair of values through a codec picked by channel number and decodes the reply into three
 * entries. SetCallback and Execute pass a format chosen by the caller straight to the codec, and
 * Release passes the codec to CodecRegistry.xxi.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Encodes value pairs through a codec and returns the decoded entries.
  /// </summary>
  internal sealed class SampleEncoder
  {
    /// <summary>
    /// Set once in the constructor from the channel number, and readonly so the codec cannot be
    /// swapped afterwards.
    /// </summary>
    private readonly Codec m_codec = null;

    public SampleEncoder(Channel channel)
    {
      m_codec = SingletonHolder5194.Create((int)channel);
    }
    //=============================================================================
    public void SetCallback(ExportFormat format, Codec.HandleCallback callback)
    {
      SingletonHolder5204.xwy(m_codec, format, callback);
    }
    //=============================================================================
    public int Execute(byte[] data, ExportFormat format, Codec.CodecContext context)
    {
      return SingletonHolder5214.xxa(m_codec, data, format, context);
    }
    //=============================================================================
    public Entry[] Generate(double firstValue, double secondValue, ExportFormat format, Codec.CodecContext context)
    {
      byte[] arrRes = null;
      using (MemoryStream msOut = new MemoryStream())
      {
        using (BinaryWriter binW = new BinaryWriter(msOut))
        {
          // The request is 24 bytes: an int64 zero followed by the two doubles, passed to fsh.yfu
          // with the format and context.
          binW.Write(0L);
          binW.Write(firstValue);
          binW.Write(secondValue);

          arrRes = fsh.yfu(m_codec, format, msOut.ToArray(), context);
        }
      }

      // A null reply gives a null result, not an empty array.
      if (arrRes == null)
        return null;

      using (MemoryStream msIn = new MemoryStream(arrRes))
      {
        using (BinaryReader binR = new BinaryReader(msIn))
        {
          // Reads exactly three 24-byte entries, 72 bytes in all; a shorter reply makes
          // BinaryReader throw EndOfStreamException, and any bytes past 72 are ignored.
          Entry[] entries = new Entry[3];
          for (int cnt = 0; cnt < entries.Length; cnt++)
          {
            long ticks = binR.ReadInt64();
            double first = binR.ReadDouble();
            double second = binR.ReadDouble();
            entries[cnt] = new Entry(ticks, first, second);
          }

          return entries;
        }
      }
    }
    //=============================================================================
    public void Release()
    {
      CodecRegistry.Release(m_codec);
    }
    //=============================================================================
    public struct Entry
    {
      private readonly long m_ticks;
      private readonly double m_firstValue;
      private readonly double m_secondValue;

      public Entry(long ticks, double firstValue, double secondValue)
      {
        m_ticks = ticks;
        m_firstValue = firstValue;
        m_secondValue = secondValue;
      }

      public long Ticks
      {
        get { return m_ticks; }
      }

      public double FirstValue
      {
        get { return m_firstValue; }
      }

      public double SecondValue
      {
        get { return m_secondValue; }
      }
    }
  }
}
