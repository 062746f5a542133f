namespace SoldeVik.TelroDor.Internal;

public interface IFeatureLayerItem
{
}
