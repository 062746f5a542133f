/*
 * Starts Google Earth at the active map view's location. The extent is projected to WGS84 inside
 * QueuedTask.Run and its midpoint taken as the center. MapUtilities.BuildCameraXml combines that
 * center and the view camera into the argument for the program at the path
 * MapUtilities.GetApplicationPath finds. With no active view or extent it returns quietly.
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
    public sealed class GoToGoogleEarthTool : AsyncToolBase
    {
        public override async Task Go()
        {
            MapView activeMapView = MapView.Active;
            if (activeMapView == null)
                return;
            var activeMapViewEnvelope = activeMapView.Extent;
            if (activeMapViewEnvelope == null)
                return;
            string googleEarthPath = MapUtilities.GetApplicationPath(MapUtilities.Applications.GoogleEarth);
            // An empty or whitespace path throws instead of starting a process.
            if (string.IsNullOrWhiteSpace(googleEarthPath))
                throw new Exception("Google Earth does not appear to be installed.");

            Envelope gettingExtents = await ArcGIS.Desktop.Framework.Threading.Tasks.QueuedTask.Run(() =>
            {
                return GeometryEngine.Instance.Project(activeMapViewEnvelope, SpatialReferences.WGS84) as Envelope;
            });
            double minX = gettingExtents.XMin;
            double minY = gettingExtents.YMin;
            double maxX = gettingExtents.XMax;
            double maxY = gettingExtents.YMax;
            double centerX = (minX + maxX) / 2.0;
            // Example: YMin 40 and YMax 50 give centerY 45.
            double centerY = (maxY + minY) / 2.0;

            // The factor here is 1.8, where the ArcGIS Earth tool passes 2.2.
            var moveTo = MapUtilities.BuildCameraXml(centerX, centerY, activeMapView.Camera, 1.8);
            System.Diagnostics.Process.Start(googleEarthPath, moveTo);

            return;
        }
    }
}
