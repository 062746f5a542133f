namespace SoldeVik.TelroDor.Internal
{
    internal interface IFeatureSet
    {
        string Name { get; }
    }
}
