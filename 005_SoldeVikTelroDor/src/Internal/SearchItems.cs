/*
 * Two empty sealed subclasses of LayerSourceBase that add no members.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureSearchItem : LayerSourceBase
    {
    }

    internal sealed class TableSearchItem : LayerSourceBase
    {
    }
}
