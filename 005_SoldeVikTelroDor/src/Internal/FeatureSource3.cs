namespace SoldeVik.TelroDor.Internal;

public interface FeatureSource3
{
}
