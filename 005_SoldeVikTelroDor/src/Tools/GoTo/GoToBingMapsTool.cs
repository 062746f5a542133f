/*
 * Opens Bing Maps in the default browser at the active map view's location. The view extent is
 * projected to WGS84 inside QueuedTask.Run. The midpoint of the projected extent becomes the cp
 * pair. MapUtilities.GetZoomLevel turns the camera and center latitude into the lvl value. Without
 * an active view or extent nothing is opened.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.GoTo
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class GoToBingMapsTool : AsyncToolBase
    {
        public async override Task Go()
        {
            MapView activeMapView = MapView.Active;
            if (activeMapView == null)
                return;
            var activeMapViewEnvelope = activeMapView.Extent;
            if (activeMapViewEnvelope == null)
                return;

            Envelope gettingExtents = await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
            {
                return GeometryEngine.Instance.Project(activeMapViewEnvelope, SpatialReferences.WGS84) as Envelope;
            });
            double minX = gettingExtents.XMin;
            double minY = gettingExtents.YMin;
            double maxX = gettingExtents.XMax;
            double maxY = gettingExtents.YMax;
            double centerX = (minX + maxX) / 2.0;
            double centerY = (maxY + minY) / 2.0;
            Task<double> atsk = ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
            {
                return activeMapView.Camera.Scale;
            });
            await atsk;
            // The center latitude is passed along with the camera when the zoom level is worked
            // out.
            int zoom = MapUtilities.GetZoomLevel(activeMapView.Camera, centerY);

            // Invariant formatting keeps a period as the decimal separator whatever the current
            // culture, and UseShellExecute lets the operating system open the URL with its default
            // handler; latitude comes first, so center (-122.3, 47.6) gives cp=47.6~-122.3.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(FormattableString.Invariant($"https://www.bing.com/maps?cp={centerY}~{centerX}&lvl={zoom}&scene=")) { UseShellExecute = true });

            return;
        }
    }
}
