/*
 * Opens the active map view's camera position in Google Earth on the web. It projects the camera
 * point to WGS84, gathers altitude, heading and tilt, and formats them into an @-parameter URL
 * that the shell launches. Go does all of this synchronously and returns an already completed
 * task. The six-argument ConstructURL passes zero for distance and roll to the eight-argument
 * overload, which builds the string.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.GoTo
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class GoToGoogleEarthWebTool : AsyncToolBase
    {
        public override Task Go()
        {
            MapView view = MapView.Active;

            // Without an active map view there is no camera, so the tool does nothing.
            if (view == null)
                return Task.CompletedTask;

            var camera = view.Camera;

            var position = MapPointBuilderEx.CreateMapPoint(camera.X, camera.Y, view.Map.SpatialReference);
            // Camera coordinates are in the map's spatial reference, and projecting to WGS84 gives
            // degrees with Y as latitude and X as longitude, which is why Y is passed first below.
            var wgs84 = (MapPoint)GeometryEngine.Instance.Project(position, SpatialReferences.WGS84);

            var alt = camera.Z;
            // When the camera has no Z value, the map scale stands in as altitude; for example, a
            // scale of 50000 yields 50000a in the URL.
            if (double.IsNaN(alt))
                alt = camera.Scale;
            var heading = MapUtilities.GetCameraHeading(camera);
            var tilt = MapUtilities.GetCameraTilt(camera);

            var url = ConstructURL(wgs84.Y, wgs84.X, alt, view.FieldOfView, heading, tilt);
            // With UseShellExecute set, the operating system opens the URL in the default browser
            // instead of treating it as an executable.
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });

            return Task.CompletedTask;
        }

        private static string ConstructURL(double lat, double lng, double alt, double dist, double fov, double hdg, double tilt, double rot)
        {
            // https://earth.google.com/web/search/antwoord/@60.4732,5.9645,2.0000a,1000.0000d,20.0000y,6.8000h,0.0000t,0.0000r
            StringBuilder sb = new StringBuilder();
            sb.Append("https://earth.google.com/web/search/antwoord/");
            sb.Append("@").Append(Format(lat)).Append(",");
            sb.Append(Format(lng)).Append(",");
            sb.Append(Format(alt)).Append("a,");
            sb.Append(Format(dist)).Append("d,");
            sb.Append(Format(fov - 20.0)).Append("y,");
            sb.Append(Format(hdg)).Append("h,");
            sb.Append(Format(tilt)).Append("t,");
            sb.Append(Format(rot)).Append("r");

            return sb.ToString();
        }

        private static string ConstructURL(double lat, double lng, double alt, double fov, double hdg, double tilt)
        {
            return ConstructURL(lat, lng, alt, 0, fov, hdg, tilt, 0);
        }

        private static string Format(double value)
        {
            // Invariant culture keeps the dot as decimal separator, so 60.5 never becomes 60,5,
            // which would split a comma-separated URL field.
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
