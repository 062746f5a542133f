namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder479
{
    public static DataSource Invoke(LayerProcessorBase processor) => processor.Layer;
}
