using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the split polygons tool's buffer page: the buffer's kind, its distance, the field it is read from and the layer that defines it.
/// </summary>
internal static class InstanceHolder3158
{
    public static BufferSelectorViewModel CreatePage(EnumValueParameter<BufferType> bufferTypeParameter, IRangeParameter bufferValueParameter,
        FieldSelector bufferFieldParameter, IDataSourceCollection2 bufferDefinitionLayerParameter)
        => new BufferSelectorViewModel(bufferTypeParameter, bufferValueParameter, bufferFieldParameter, bufferDefinitionLayerParameter);
}
