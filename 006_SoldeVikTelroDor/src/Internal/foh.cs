using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal
{
    internal static class foh
    {
        public static RasterTile xxw() => new RasterTile();
    }
}
