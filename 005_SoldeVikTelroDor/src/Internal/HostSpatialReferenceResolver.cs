// The part's coordinate system picker: the coordinate system selector window hosting the GIS host's coordinate systems control,
// which starts on the spatial reference given; the one selected there when the window is closed with OK is handed back (rebuilt from
// its id or text where a copy is asked), none where it is closed otherwise.
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping.Controls;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class HostSpatialReferenceResolver : ISpatialReferenceResolver
    {
        public Task<ISpatialReference> ResolveAsync(ISpatialReference preselected, bool cloneSelectedReference = true)
        {
            var control = new CoordinateSystemsControl
            {
                ConfigureControl = new CoordinateSystemsControlProperties { SpatialReference = preselected?.GetOrigin() }
            };
            var window = new CoordinateSystemSelectorWindow();
            window.AddArcGisControl(control);
            SpatialReference selected = window.ShowDialog() == true ? control.SelectedSpatialReference : null;
            if (selected != null && cloneSelectedReference)
                selected = selected.Wkid > 0 ? SpatialReferenceBuilder.CreateSpatialReference(selected.Wkid) : SpatialReferenceBuilder.CreateSpatialReference(selected.Wkt);
            return Task.FromResult(selected?.ObtainProxy());
        }
    }
}
