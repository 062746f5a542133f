using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fom
    {
        public static void xyg(RasterTile tile, float[,] values) => tile.Pixels = values;
    }
}
