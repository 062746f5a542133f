/*
 * Holds the values ItemSerializer copies into its header; a non-null Source appends the extent,
 * and each boolean sets a flag.
 */
namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Options for the item serializer header
  /// </summary>
  internal sealed class SerializerOptions
  {
    public long Timestamp { get; set; }

    public bool IsCompressed { get; set; }

    public bool IsAbsolute { get; set; }

    public Envelope2 Source { get; set; }

    public int Precision { get; set; }

    public int Scale { get; set; }

    public int Mode { get; set; }

    public SerializerOptions()
    {
    }
  }
}
