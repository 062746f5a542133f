using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal
{
    internal static class foj
    {
        public static void xya(RasterTile tile, int value) => tile.Height = value;
    }
}
