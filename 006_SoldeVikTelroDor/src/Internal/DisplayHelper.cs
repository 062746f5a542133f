namespace SoldeVik.TelroDor.Internal
{
    // The screen resolution that symbol widths are scaled to: the library draws for no screen, so the
    // standard 96 dots per inch.
    internal static class DisplayHelper
    {
        public static float GetDpi() => 96f;
    }
}
