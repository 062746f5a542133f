/*
 * Holds the single switch that sets the results flag in FeatureRecordWriter's header.
 */
namespace SoldeVik.TelroDor.Internal {
  internal sealed class ExportOptions2 {
    private bool
      enabled;
    public bool Enabled {
      get {
        return this.enabled;
      }
      set {
        this.enabled = value;
      }
    }

    public ExportOptions2 () {

    }
  }
}
