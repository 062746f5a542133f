// A plain stand-in for the GIS host's coordinate system picker, which can't be had here: it shows nothing and selects nothing
// (the caller keeps the spatial reference it had).
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class HostSpatialReferenceResolver : ISpatialReferenceResolver
    {
        public Task<ISpatialReference> ResolveAsync(ISpatialReference preselected, bool cloneSelectedReference = true) => Task.FromResult<ISpatialReference>(null);
    }
}
