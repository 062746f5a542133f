using SoldeVik.TelroDor.Tools.SplitLayerByAttributes;
using SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates Split layer by attributes' page of the output names' template.
/// </summary>
internal static class InstanceHolder3138
{
    public static NameTemplateViewModel CreatePage(SplitLayerByAttributesTool tool, FieldParameter templateParameter,
        EnumValueParameter<DatasetNamePostfixType> postfixTypeParameter, EnumValueParameter<SplitByAttributesOutputType> outTypeParameter)
        => new NameTemplateViewModel(tool, templateParameter, postfixTypeParameter, outTypeParameter);
}
