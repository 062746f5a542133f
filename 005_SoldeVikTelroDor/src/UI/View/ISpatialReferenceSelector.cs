/*
 * Asynchronously requests a spatial reference, starting from an initial one, with layers shown
 * unless the caller passes false.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.UI.View
{
    public interface ISpatialReferenceSelector
    {
        Task<ISpatialReference> Request(ISpatialReference initailSpatialReference, bool showLayers = true);
    }
}
