using SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates Split layer by attributes' page of the output type and storage.
/// </summary>
internal static class InstanceHolder3128
{
    public static OutputTypeViewModel CreatePage(IMapHolder mapSource, IDataSourceCollection2 outputStorageParameter, EnumValueParameter<SplitByAttributesOutputType> outputTypeParameter)
        => new OutputTypeViewModel(mapSource, outputStorageParameter, outputTypeParameter);
}
