namespace SoldeVik.TelroDor.Internal
{
    // How much of a sampling cell lies inside the area sampled.
    internal enum Size
    {
        None = 0,
        Full = 1,
        Partial = 2
    }
}
