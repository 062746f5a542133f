namespace SoldeVik.TelroDor.Internal
{
    // How a style's items are laid out (RenderOptions.DisplayMode); written from its one caller, which names only Vertical.
    internal enum Orientation
    {
        Vertical
    }
}
