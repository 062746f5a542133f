/*
 * Helpers for an ArcGIS Pro map view. They reproject envelopes, measure map units per screen
 * pixel, and turn a Camera's pitch, heading, scale and altitude into values for a KML camera file
 * written to the temp folder. Geometry and view work runs inside QueuedTask.Run, so callers await
 * the async methods. Other helpers start processes through the shell and read program paths from
 * HKEY_CLASSES_ROOT. GetApplicationPath picks GetArcGISEarth or GetGoogleEarth by enum value,
 * reports any exception through Report and then returns null.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks; // QueuedTask
using ArcGIS.Desktop.Mapping;
using Microsoft.Win32;
using System; // Exception
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq; // XDocument

namespace SoldeVik.TelroDor.Internal;

internal sealed partial class MapUtilities
{
    #region Map¬Layout

    #region Extent
    /// <summary>Converts an extent to mercator extent</summary>
    internal static async Task<Envelope> ProjectToWebMercatorAsync(Envelope extent)
    {
        // A null extent faults the returned task with ArgumentNullException before any projection
        // work is queued.
        _ = extent ?? throw new ArgumentNullException(nameof(extent));
        return await QueuedTask.Run(() =>
        {
            // WKID 3857 is Web Mercator; the result is whatever envelope GeometryEngine produces,
            // cast back to Envelope.
            SpatialReference sr3857 = SpatialReferenceBuilder.CreateSpatialReference(3857);
            return (Envelope)GeometryEngine.Instance.Project(extent, sr3857);
        });
    }

    /// <summary>Converts an extent to geographics extent</summary>
    internal static async Task<Envelope> ProjectToWgs84Async(Envelope extent)
    {
        _ = extent ?? throw new ArgumentNullException(nameof(extent));
        return await QueuedTask.Run(() =>
        {
            // WKID 4326 is geographic WGS 84, so the returned envelope is in degrees.
            SpatialReference sr4326 = SpatialReferenceBuilder.CreateSpatialReference(4326);
            return (Envelope)GeometryEngine.Instance.Project(extent, sr4326);
        });
    }

    /// <summary>Converts an extent to the 54027 projection extent</summary>
    internal static async Task<Envelope> ProjectToSinusoidalAsync(Envelope extent)
    {
        _ = extent ?? throw new ArgumentNullException(nameof(extent));
        return await QueuedTask.Run(() =>
        {
            SpatialReference sr54027 = SpatialReferenceBuilder.CreateSpatialReference(54027);
            return (Envelope)GeometryEngine.Instance.Project(extent, sr54027);
        });
    }
    #endregion Extent

    /// <summary>Gets ten times the map units per screen pixel of a view</summary>
    internal static async Task<double> ComputeViewScaleAsync(MapView view)
    {
        // Scales the ratio by ten, so a ratio of 2.5 units per pixel gives 25.
        return await ComputeViewRatioAsync(view) * 10;
    }

    /// <summary>Gets the map units per screen pixel along the width of a view's extent</summary>
    internal static async Task<double> ComputeViewRatioAsync(MapView view)
    {
        // A null view, or a view without an extent, yields 0 instead of throwing.
        if (view is null) { return 0; }
        Envelope extent = view.Extent;
        if (extent is null) { return 0; }
        return await QueuedTask.Run(() =>
        {
            Envelope projected = extent;
            // Degree-based extents are projected to Web Mercator before their corners are built
            // and converted to screen points.
            if (extent.SpatialReference.Unit is AngularUnit)
            {
                SpatialReference sr3857 = SpatialReferenceBuilder.CreateSpatialReference(3857);
                projected = (Envelope)GeometryEngine.Instance.Project(extent, sr3857);
            }
            MapPoint lowerLeft = MapPointBuilderEx.CreateMapPoint(projected.XMin, projected.YMin, projected.SpatialReference);
            MapPoint upperRight = MapPointBuilderEx.CreateMapPoint(projected.XMax, projected.YMax, projected.SpatialReference);
            System.Windows.Point lowerLeftScreen = view.MapToScreen(lowerLeft);
            System.Windows.Point upperRightScreen = view.MapToScreen(upperRight);
            // Only the horizontal pixel span is used, and a zero span is replaced by 1 to avoid
            // dividing by zero.
            double pixels = upperRightScreen.X - lowerLeftScreen.X;
            double xMin = extent.XMin;
            // The numerator is the width of the unprojected extent, so an extent 1000 units wide
            // that spans 500 pixels gives 2.
            return (extent.XMax - xMin) / (pixels == 0 ? 1 : pixels);
        });
    }
    #endregion

    #region Misc
    /// <summary>
    /// The "F" format with the invariant culture always uses a period and two decimals, so 12.3456
    /// becomes "12.35".
    /// </summary>
    internal static string FormatCoordinate(double value) =>
        value.ToString("F", System.Globalization.CultureInfo.InvariantCulture);

    internal static string FormatInteger(int value) =>
        value.ToString(System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>Opens a file or program through the shell</summary>
    public static void OpenPath(string textEditor)
    {
        // A null value throws ArgumentNullException, while an empty or whitespace value throws
        // ArgumentException.
        if (textEditor is null)
            throw new ArgumentNullException(nameof(textEditor));
        if (string.IsNullOrWhiteSpace(textEditor))
            throw new ArgumentException(nameof(textEditor));

        ProcessStartInfo startInfo = new ProcessStartInfo(textEditor);
        // Shell execution lets a document or URL open through its file association, not only an
        // executable.
        startInfo.UseShellExecute = true;
        Process.Start(startInfo);
    }

    /// <summary>Opens a program and passes arguments</summary>
    internal static void StartProcessWithArguments(string program, string args)
    {
        // Interpolation turns a null args value into an empty argument string.
        ProcessStartInfo startInfo = new ProcessStartInfo(program, $"{args}");
        startInfo.WorkingDirectory = Environment.CurrentDirectory;
        startInfo.UseShellExecute = true;
        Process.Start(startInfo);
    }

    /// <summary>Returns path in registry HKEY_CLASSES_ROOT\Applications\{program}.exe\shell\open\command</summary>
    internal static string ReadRegisteredAppPath(string program)
    {
        // The key is opened read-only, and a missing key returns null.
        string keyPath = string.Format(@"Applications\{0}.exe\shell\open\command", program);
        using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyPath, false))
        {
            if (key is null)
                return null;

            // GetValue(null) reads the key's default value, which holds the open command line.
            string command = key.GetValue(null)?.ToString();
            if (string.IsNullOrWhiteSpace(command))
                return null;

            // Quotes are stripped and anything after the first ".exe" is cut, so
            // "\"C:\\A\\app.exe\" \"%1\"" becomes C:\A\app.exe.
            command = command.Trim().Replace("\"", "");
            if (!command.EndsWith(".exe"))
                command = command.Substring(0, command.IndexOf(".exe", StringComparison.Ordinal) + 4);

            // The path is returned only if the file exists on disk.
            if (File.Exists(command))
                return command;
        }
        return null;
    }

    /// <summary>Gets the executable path of an application</summary>
    internal static string GetApplicationPath(Applications program)
    {
        // Enum.GetName returns null for an undefined value such as (Applications)5, which then
        // yields null.
        string executable = Enum.GetName(typeof(Applications), program);
        if (executable is null)
            return null;

        try
        {
            if (program == Applications.ArcGISEarth)
                return GetArcGISEarth();
            if (program == Applications.GoogleEarth)
                return GetGoogleEarth();
        }
        catch (Exception ex)
        {
            ex.Report($"Error in Method: GetRegistryApplication for program {executable}");
        }
        return null;
    }

    /// <summary>Writes a camera position to an XML file and returns the file's path</summary>
    internal static string BuildCameraXml(double x, double y, Camera camera, double scale)
    {
        // The file name is fixed, so each call overwrites the previous camera.kml in the temp
        // folder.
        string path = Path.Combine(Path.GetTempPath(), "camera.kml");
        double altitude = camera.Z;
        double tilt = GetCameraTilt(camera);

        // When the camera is tilted, the height becomes a slant distance along the view line: with
        // Z 1000 and tilt 60, cos is 0.5, so altitude is 2000.
        if (tilt != 0)
        {
            if (!double.IsNaN(camera.Z) && altitude != 0)
                altitude /= Math.Cos(Math.Abs(tilt * Math.PI / 180));
        }

        double heading = GetCameraHeading(camera);

        // A NaN Z is replaced by the scale-based view distance, which is scale / (2·tan 30°) or
        // about 0.866 × scale.
        if (double.IsNaN(camera.Z))
            altitude = GetCameraViewDistance(camera);

        XDocument newDoc = new XDocument(
            new XElement("kml",
                new XElement("Document",
                    new XElement("name", Path.GetFileNameWithoutExtension(path)),
                    new XElement("Camera",
                        new XElement("longitude", FormatCoordinate(x)),
                        new XElement("latitude", FormatCoordinate(y)),
                        new XElement("altitude", FormatCoordinate(altitude)),
                        new XElement("tilt", FormatCoordinate(tilt)),
                        new XElement("heading", FormatCoordinate(heading))))));
        newDoc.Save(path, SaveOptions.None);
        return path;
    }

    /// <summary>Gets a camera's heading in degrees clockwise from north</summary>
    internal static double GetCameraHeading(Camera camera)
    {
        // Positive headings are mirrored and negative ones are made positive: 90 becomes 270, -90
        // becomes 90, and 0 stays 0.
        double heading = camera.Heading;
        if (heading == 0)
            return heading;

        if (heading > 0)
            heading = 360 - heading;
        else
            heading = Math.Abs(heading);
        return heading;
    }

    /// <summary>
    /// Convert.ToInt32 rounds the base-2 log to the nearest integer, with ties going to even. A
    /// camera scale of 0 gives infinity, which makes Convert throw OverflowException.
    /// </summary>
    internal static int GetZoomLevel(Camera camera, double latitude)
    {

        //    @see Bing Maps Zoom Levels Pixel Resolution
        int diagonal = Convert.ToInt32(Math.Log(5.916575505408E+08 * Math.Cos(latitude * Math.PI / 180) / camera.Scale, 2));
        // A camera that does not look straight down gets one level less, and one at -90 gets one
        // more, so a log of 12.4 gives 11 or 13.
        if (camera.Pitch != -90)
            return --diagonal;
        return ++diagonal;
    }

    /// <summary>Gets a camera's tilt in degrees from looking straight down</summary>
    internal static double GetCameraTilt(Camera camera)
    {
        double pitch = camera.Pitch;
        // Zero, positive and NaN pitches all give 0, and otherwise pitch -30 gives a tilt of 60.
        if (!(pitch < 0))
            return 0;

        return pitch + 90;
    }

    /// <summary>Gets the viewing distance that matches a camera's scale</summary>
    internal static double GetCameraViewDistance(Camera camera) =>
        camera.Scale / (2 * Math.Tan(Math.PI / 6));

    /// <summary>
    /// Besides choosing the lookup in GetApplicationPath, the member name is used in its error
    /// message.
    /// </summary>
    internal enum Applications
    {
        ArcGISEarth = 0,
        GoogleEarth = 1,
    }
    #endregion Misc
}
