/*
 * Opens the current map location in Google Maps in a browser. The visible extent is projected to
 * WGS84 and its midpoint taken as the location, and a zoom level is derived from the camera and
 * that latitude. When the camera is not looking straight down, the camera's own X and Y replace
 * the midpoint, and altitude, heading and tilt are written instead of zoom. Go awaits the
 * projection before it reads the camera.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.GoTo
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class GoToGoogleMapsTool : AsyncToolBase
    {
        public override async Task Go()
        {
            MapView view = MapView.Active;
            if (view is null)
                return;

            var viewExtent = view.Extent;
            if (viewExtent is null)
                return;

            var extent = await MapUtilities.ProjectToWgs84Async(viewExtent);

            var lon = (extent.XMin + extent.XMax) / 2;
            var lat = (extent.YMin + extent.YMax) / 2;
            var camera = view.Camera;
            // Zoom is computed from the extent-centre latitude before any override below, and only
            // the top-down case uses it.
            int zoom = MapUtilities.GetZoomLevel(camera, lat);

            // Check with pitch is defined (e.g. not 2D, where the camera looks straight down: -90)
            double pitch = camera.Pitch;
            if (pitch != -90)
            {
                lat       = camera.Y;
                lon       = camera.X;
            }
            double heading = MapUtilities.GetCameraHeading(camera);

            StringBuilder sb = new StringBuilder();
            sb.Append("https://www.google.com/maps/");
            sb.Append('@');
            sb.Append(lat.ToString(CultureInfo.InvariantCulture));
            sb.Append(",");
            sb.Append(lon.ToString(CultureInfo.InvariantCulture));

            // For a top-down view the URL ends in a zoom; for example, centre 60.47, 5.96 at zoom
            // 12 gives @60.47,5.96,12z.
            if (pitch == -90)
            {
                sb.Append(",");
                sb.Append(zoom.ToString(CultureInfo.InvariantCulture));
                sb.Append("z");
            }

            if (pitch != -90)
            {
                // Otherwise camera Z, a fixed 20y, heading and tilt follow, in the same segment
                // order as the Google Earth tool.
                sb.Append(",").Append(camera.Z.ToString(CultureInfo.InvariantCulture));
                sb.Append("a,20y,");
                sb.Append(heading.ToString(CultureInfo.InvariantCulture));
                sb.Append("h,");
                sb.Append(MapUtilities.GetCameraTilt(camera).ToString(CultureInfo.InvariantCulture));
                sb.Append("t");
            }

            sb.Append("/data=!3m1!1e3");

            Process.Start(new ProcessStartInfo(sb.ToString()) { UseShellExecute = true });
        }
    }
}
