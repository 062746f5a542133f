/*
 * Opens OpenStreetMap at the active map view's position: the current extent is projected to WGS84,
 * its midpoint becomes the latitude and longitude, and a zoom level is derived from the camera and
 * the center latitude. Without an active view or extent it does nothing.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Tools.GoTo;

[Customizable(CustomizableAttribute.CustomizationGroup.Components)]
public sealed class GoToOpenStreetMapTool : Internal.AsyncToolBase
{
    public override async Task Go()
    {
        var activeMapView = MapView.Active;
        if (activeMapView is null)
            return;
        var extent = activeMapView.Extent;
        if (extent is null)
            return;
        var wgs84DegreesExtent = await Internal.MapUtilities.ProjectToWgs84Async(extent);
        var centerX = (wgs84DegreesExtent.XMax + wgs84DegreesExtent.XMin) / 2;
        var centerY = (wgs84DegreesExtent.YMax + wgs84DegreesExtent.YMin) / 2;
        await QueuedTask.Run(() => activeMapView.Camera.Scale);
        var zoom = Internal.MapUtilities.GetZoomLevel(activeMapView.Camera, centerY);
        // Invariant formatting keeps decimal dots in the coordinates regardless of the user's
        // culture.
        Internal.MapUtilities.OpenPath(System.FormattableString.Invariant($"https://www.openstreetmap.org/#map={zoom}/{centerY}/{centerX}"));
    }
}
