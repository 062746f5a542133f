namespace SoldeVik.TelroDor.Internal;

public interface IDimensionLayerItem
{
}
