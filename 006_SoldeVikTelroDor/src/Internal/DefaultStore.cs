/*
 * Store that replaces the base codec with Codec(0) and uses the Polygon format.
 */
namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Store with the default codec
  /// </summary>
  internal sealed class DefaultStore : StoreBase
  {
    public DefaultStore()
    {
      nativeContext = new Codec(0);
      format = ExportFormat.Polygon;
    }
  }
}
