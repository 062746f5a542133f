namespace SoldeVik.TelroDor.Objects;

public interface IFeatureClass
{
}
