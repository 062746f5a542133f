using SoldeVik.Algorithms.Core.Objects;
/*
 * Serializes tagged points for the geometry channel in the PointSet format. TrySerialize submits a
 * header built from the options, and the overridden GetAdditionalData yields one point plus its
 * tag per call, returning null when the items run out. Deserialize turns one received payload into
 * a ResultRecord. SetOptions must come before TrySerialize, and SetItems before any items are
 * pulled.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Serializes tagged points with a header built from the options
  /// </summary>
  internal sealed class ItemSerializer : CipherContext2
  {
    private const long op = 1L;
    private SerializerOptions _options;
    private IEnumerator<TaggedItem<Point>> _items;
    private bool _disposed;

    public ItemSerializer(ProgressNotifier notifier = null) : base(Channel.Geometry, ExportFormat.PointSet, notifier)
    {
    }

    public void SetOptions(SerializerOptions options)
    {
      _options = options;
    }

    public void SetItems(IEnumerable<TaggedItem<Point>> items)
    {
      // Disposes the previous enumerator before replacing it.
      if (_items != null)
        _items.Dispose();
      _items = items.GetEnumerator();
    }

    public bool TrySerialize()
    {
      bool result;
      using (MemoryStream ms = new MemoryStream())
      using (BinaryWriter w = new BinaryWriter(ms))
      {
        long[] header = BuildHeader();
        for (int i = 0; i < header.Length; i++)
          w.Write(header[i]);
        // Success means Submit returned exactly 0.
        result = ProcessBlock(ms.ToArray()) == 0;
      }
      return result;
    }

    private long[] BuildHeader()
    {
      Envelope2 extent = _options.Source;
      // Seven longs, or eleven when an extent is set.
      long[] header = new long[extent != null ? 11 : 7];
      header[0] = 1L;
      header[1] = StageCodes.ToCode(Stage.Header);
      header[2] = _options.Timestamp;
      header[3] = _options.Precision;
      header[4] = _options.Scale;
      header[5] = _options.Mode;
      // Flags combine by OR in header[6]: 32 compressed, 64 absolute, 8 extent present; compressed
      // with an extent gives 40.
      if (_options.IsCompressed)
        header[6] |= 32L;
      if (_options.IsAbsolute)
        header[6] |= 64L;
      if (extent != null)
      {
        header[6] |= 8L;
        header[7] = BitConverter.DoubleToInt64Bits(extent.MinX);
        header[8] = BitConverter.DoubleToInt64Bits(extent.MinY);
        header[9] = BitConverter.DoubleToInt64Bits(extent.MaxX);
        header[10] = BitConverter.DoubleToInt64Bits(extent.MaxY);
      }
      return header;
    }

    protected override byte[] GetAdditionalData()
    {
      if (!_items.MoveNext())
        return null;

      TaggedItem<Point> item = _items.Current;
      byte[] data;
      using (MemoryStream ms = new MemoryStream())
      using (BinaryWriter w = new BinaryWriter(ms))
      {
        EntryWriter.ygq(w, item.Value);
        // The tag follows the point bytes in each item.
        w.Write(item.Tag);
        data = ms.ToArray();
      }
      return data;
    }

    public RasterTile Deserialize()
    {
      byte[] data = FinishOutput();
      if (data == null)
        return null;

      using (MemoryStream ms = new MemoryStream(data))
      using (BinaryReader reader = new BinaryReader(ms))
      {
        return reader.ReadMatrixRecord();
      }
    }

    public override void Dispose()
    {
      // Repeated Dispose calls return here without disposing the base again.
      if (_disposed)
        return;
      if (_items != null)
        _items.Dispose();
      _disposed = true;
      base.Dispose();
    }
  }
}
