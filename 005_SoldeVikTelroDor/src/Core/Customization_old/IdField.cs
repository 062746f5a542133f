/*
 * Holds an add flag and a field name, each marked as customizable.
 */
namespace SoldeVik.TelroDor.Core.Customization_old
{ 
  public sealed class IdField
  {
    [CustomizableProperty(true)]
    public bool Add { get; set; }
    [CustomizableProperty("ORIG_OID")]
    public string FieldName { get; set; }
  }
}
