namespace SoldeVik.TelroDor.Internal
{
    // How the side-of-line test measures its tolerance: as a fixed distance, or relative to the lengths involved.
    internal enum Layout
    {
        Absolute = 0,
        Relative = 1
    }
}
