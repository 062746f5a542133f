using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fol
    {
        public static void xye(RasterTile tile, int value) => tile.Y = value;
    }
}
