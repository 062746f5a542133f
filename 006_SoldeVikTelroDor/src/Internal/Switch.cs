namespace SoldeVik.TelroDor.Internal
{
    // How random points are spread: uniformly (PolylineGenerator) or, for any other value, over a grid (FeatureGenerator2).
    // Written from its callers, which name only uniform.
    internal enum Switch
    {
        uniform
    }
}
