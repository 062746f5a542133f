/*
 * Text attribute view model whose TypeName appends the model's Length, between two resource
 * strings, to the base type name.
 */
namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
public class TextAttributeViewModel : AttributeViewModel
{
    public TextAttributeViewModel(TelroDor.Internal.IFieldInfo attribute, AttributesViewModel parent)
        : base(attribute, parent) { }

    public override string TypeName => 
        $"{base.TypeName}{TelroDor.Internal.StringResourceDecoder.Decrypt("", 62325)}{Model.Length}{TelroDor.Internal.StringResourceDecoder.Decrypt("", 62213)}";

    public int Length =>
        Model.Length;
}
