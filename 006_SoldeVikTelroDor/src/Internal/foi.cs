using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal
{
    internal static class foi
    {
        public static void xxy(RasterTile tile, int value) => tile.Width = value;
    }
}
