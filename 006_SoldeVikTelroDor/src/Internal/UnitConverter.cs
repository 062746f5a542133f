namespace SoldeVik.TelroDor.Internal
{
    internal static class UnitConverter
    {
        // Pixels of a KML icon or line to the points the symbol is drawn in.
        public static double Convert(double pixels) => SymbolFactory.ScaleToPoints(pixels);
    }
}
