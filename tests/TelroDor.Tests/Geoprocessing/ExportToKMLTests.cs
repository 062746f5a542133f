using System;
using System.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class ExportToKMLTests
    {
        // The exporter's style writer makes each layer's balloon from an XSL stylesheet kept as a resource; the part's
        // .resx files are gone, so the stylesheet reads as null and the export stops before any feature is written.
        [Fact]
        public void Without_its_balloon_stylesheet_the_export_does_not_start()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".kml");

            Assert.Throws<ArgumentNullException>(() => new ExportToKML(path, new LabelOptions { LabelSource = "NoLabels" },
                new AltitudeOptions { AltitudeSource = "NO_ALTITUDE" }, new TimeOptions { TimeSource = "NO_TIME" }, null));
            Assert.False(File.Exists(path));
        }
    }
}
