using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fok
    {
        public static void xyc(RasterTile tile, int value) => tile.X = value;
    }
}
