using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4512
{
    public static void dvrs(LayerProcessorBase processor, ICancelTracker cancelTracker, IToolMessages messages) => processor.Execute(cancelTracker, messages);
    public static void Process(LayerProcessorBase processor, ICancelTracker cancelTracker, IToolMessages messages) => processor.Execute(cancelTracker, messages);
    public static void Import(LayerProcessorBase processor, ICancelTracker cancelTracker, IToolMessages messages) => processor.Execute(cancelTracker, messages);
    public static void Invoke(LayerProcessorBase processor, ICancelTracker cancelTracker, IToolMessages messages) => processor.Execute(cancelTracker, messages);
}
