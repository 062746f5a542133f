namespace SoldeVik.TelroDor.Internal
{
    internal interface IFeatureSet
    {
    }
}
