extern alias gpx;
using System;
using System.IO;
using System.Xml.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Add GPX (the Item's controller) hands each file to the GPX layer factory, which opens it through the plug-in datasource that 007's
    // Config.daml declares under the id 005 names. The GPX names are hidden strings, so a standard file opens with no table: no layer is added.
    public class AddGpxTests
    {
        [Fact]
        public void The_layer_factory_opens_a_gpx_file_through_the_plug_in_that_007_declares()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "007_SoldeVikTelroDor", "Config.daml")))
                dir = dir.Parent;
            FrameworkApplication.LoadAddIn(XDocument.Load(Path.Combine(dir.FullName, "007_SoldeVikTelroDor", "Config.daml")),
                typeof(gpx::SoldeVik.TelroDor.Plugin.GpxPluginDatasourceTemplate).Assembly);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".gpx");
            File.WriteAllText(file, "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><wpt lat=\"46.5\" lon=\"6.6\"/></gpx>");
            var map = new Map();
            try
            {
                Assert.Null(GpxLayerFactory.Instance.CreateGpxLayer(file, map));
                Assert.Empty(map.Layers);
                Assert.Throws<FileNotFoundException>(() => GpxLayerFactory.Instance.CreateGpxLayer(file + ".missing", map));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A GPX extension position is written as text in its row and parsed back invariantly (Position.Parse): its numbers are written so.
        [Fact]
        public void An_extension_position_writes_its_numbers_invariantly_in_a_culture_that_writes_decimal_commas()
        {
            var position = new Position { X = 6.65, Y = 46.55 };
            string invariant;
            using (new CultureScope(""))
                invariant = position.ToString();
            using (new CultureScope("nb-NO"))
                Assert.Equal(invariant, position.ToString());
        }

        // A GPX extension address is read from its element into its row as text, and written back from that text into an element.
        [Fact]
        public void An_extension_address_keeps_its_city_when_written_to_an_element_and_read_back()
        {
            var read = new Address();
            read.FromXml(new Address { City = "Lausanne" }.ToXml());
            Assert.Equal("Lausanne", read.City);
        }

        [Fact]
        public void An_extension_address_keeps_its_city_when_written_as_text_and_parsed_back()
        {
            var parsed = new Address();
            parsed.Parse(new Address { City = "Lausanne" }.ToString());
            Assert.Equal("Lausanne", parsed.City);
        }
    }
}
