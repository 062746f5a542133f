using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.GoTo;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The Go To commands: behind the licence check their Items call the tool's Go, which builds the address of the view's centre
    // and scale and hands it to the machine's browser (here a stand-in program on the PATH that writes down what it was given).
    [Collection("MapView.Active")]
    public class GoToTests : IDisposable
    {
        private readonly string _bin = Directory.CreateTempSubdirectory("t17-goto").FullName;
        private readonly string _path = Environment.GetEnvironmentVariable("PATH");

        public GoToTests()
        {
            string opener = Path.Combine(_bin, "xdg-open");
            File.WriteAllText(opener, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/opened.txt\"\n");
            File.SetUnixFileMode(opener, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Environment.SetEnvironmentVariable("PATH", _bin + Path.PathSeparator + _path);
            var view = new MapView(new Map { SpatialReference = SpatialReferences.WGS84 })
            {
                Extent = EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(10, 59, 0), new Coordinate3D(12, 61, 0), SpatialReferences.WGS84),
                Camera = new Camera { X = 11, Y = 60, Scale = 500000, Pitch = -90 },
            };
            MapView.Active = view;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _path);
            Directory.Delete(_bin, true);
        }

        private async Task<string> Opened()
        {
            string file = Path.Combine(_bin, "opened.txt");
            for (int i = 0; i < 600 && !(File.Exists(file) && new FileInfo(file).Length > 0); i++)
                await Task.Delay(50);
            return File.ReadAllText(file).Trim();
        }

        // The view's centre off whole degrees, in a culture that writes decimal commas: the addresses keep decimal points.
        private static async Task InCommaCulture(Func<Task> go)
        {
            MapView.Active.Extent = EnvelopeBuilderEx.CreateEnvelope(new Coordinate3D(10, 59, 0), new Coordinate3D(12.5, 61.5, 0), SpatialReferences.WGS84);
            using var culture = new CultureScope("nb-NO");
            await go();
        }

        [Fact]
        public async Task OpenStreetMap_opens_the_browser_on_the_centre_and_zoom_level_of_the_view()
        {
            await InCommaCulture(() => new GoToOpenStreetMapTool().Go());

            Assert.Equal("https://www.openstreetmap.org/#map=10/60.25/11.25", await Opened()); // zoom/latitude/longitude
        }

        [Fact]
        public async Task Bing_Maps_opens_the_browser_on_the_centre_and_level_of_the_view()
        {
            await InCommaCulture(() => new GoToBingMapsTool().Go());

            Assert.Equal("https://www.bing.com/maps?cp=60.25~11.25&lvl=10&scene=", await Opened());
        }

        [Fact]
        public async Task Google_Maps_opens_the_browser_on_the_centre_and_zoom_of_a_2D_view()
        {
            await new GoToGoogleMapsTool().Go(); // a 2D view's camera looks straight down (pitch -90)

            Assert.Equal("https://www.google.com/maps/@60,11,10z/data=!3m1!1e3", await Opened());
        }

        [Fact]
        public async Task Google_Maps_opens_the_browser_at_the_camera_of_a_tilted_view_heading_clockwise_tilt_from_straight_down()
        {
            (MapView.Active.Camera.Z, MapView.Active.Camera.Pitch, MapView.Active.Camera.Heading) = (1000, -60, 30); // the host's heading: counter-clockwise

            await new GoToGoogleMapsTool().Go();

            Assert.Equal("https://www.google.com/maps/@60,11,1000a,20y,330h,30t/data=!3m1!1e3", await Opened());
        }

        [Fact]
        public async Task Google_Earth_Web_opens_the_browser_at_the_camera_with_its_scale_for_a_missing_altitude_heading_clockwise_tilt_from_straight_down()
        {
            (MapView.Active.Camera.Z, MapView.Active.FieldOfView, MapView.Active.Camera.Heading) = (double.NaN, 30, 30); // the host's heading: counter-clockwise

            await new GoToGoogleEarthWebTool().Go();

            Assert.Equal("https://earth.google.com/web/search/antwoord/@60,11,500000a,0d,10y,330h,0t,0r", await Opened());
        }

        [Fact]
        public async Task Google_Earth_refuses_when_the_program_is_not_installed()
        {
            var refused = await Assert.ThrowsAsync<Exception>(() => new GoToGoogleEarthTool().Go());

            Assert.Contains("does not appear to be installed", refused.Message);
        }
    }
}
