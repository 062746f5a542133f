namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder26512
{
    public static DataSource dycq(LayerProcessorBase processor) => processor.Layer;
}
