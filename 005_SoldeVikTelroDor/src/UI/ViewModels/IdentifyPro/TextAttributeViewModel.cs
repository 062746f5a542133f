namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
public class TextAttributeViewModel : AttributeViewModel
{
    public TextAttributeViewModel(TelroDor.Internal.IFieldInfo attribute, AttributesViewModel parent)
        : base(attribute, parent) { }

    public override string TypeName => 
        $"{TelroDor.Internal.SharedHolder459.ddhz(this)}{TelroDor.Internal.StringResourceDecoder.Decrypt("", 62325)}{TelroDor.Internal.SharedHolder458.ddhx(Model)}{TelroDor.Internal.StringResourceDecoder.Decrypt("", 62213)}";

    public int Length =>
        TelroDor.Internal.SharedHolder458.ddhx(Model);
}
