namespace SoldeVik.TelroDor.Internal;

public interface IAnnotationLayerItem
{
}
