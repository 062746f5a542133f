using SoldeVik.TelroDor.Geoprocessing;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The adapters through which the host's script toolbox offers a tool: the host's licence level is checked first, and
    // each tool parameter is described by the adapter its type maps to (the host's data type and filter).
    public class GpToolAdapterTests
    {
        [Fact]
        public void Update_polygon_features_is_refused_below_a_Standard_licence_and_describes_its_parameters_to_the_host()
        {
            var tool = new UpdatePolygonFeaturesGpTool();
            Assert.False(tool.IsLicensed);

            GpParameterBase[] p = tool.Parameters;
            Assert.Equal(4, p.Length);
            Assert.Equal(new[] { "GPFeatureLayer" }, Assert.IsType<InputDataSourceGpParameter>(p[0]).DataType);
            Assert.Equal(new[] { "Polygon" }, p[0].Filter);
            Assert.Equal(new[] { "Polygon" }, Assert.IsType<FeatureClassGpParameter>(p[1]).Filter);
            Assert.Equal("Output", p[1].Direction);
            var tolerance = Assert.IsType<LengthValueGpParameter>(p[3]);
            Assert.Equal("Optional", tolerance.ParamType);
            Assert.Contains("Decimal Degree", tolerance.Filter);
            Assert.DoesNotContain("FeetUS", tolerance.Filter);
        }

        [Fact]
        public void Convex_hull_is_refused_below_a_Standard_licence_and_describes_its_parameters_to_the_host()
        {
            var tool = new ConvexHullGpTool();
            Assert.False(tool.IsLicensed);

            GpParameterBase[] p = tool.Parameters;
            Assert.Equal(4, p.Length);
            Assert.Equal(new[] { "Point", "Multipoint", "Polyline", "Polygon" }, Assert.IsType<InputDataSourceGpParameter>(p[0]).Filter);
            Assert.Equal(new[] { "Polygon" }, Assert.IsType<FeatureClassGpParameter>(p[1]).Filter);
            Assert.Equal("Output", p[1].Direction);
            Assert.True(Assert.IsType<FieldsGpParameter>(p[2]).IsMultiValue);
            Assert.Equal("Optional", Assert.IsType<LengthValueGpParameter>(p[3]).ParamType);
        }

        // A parameter that offers a list of values by name (an enumeration's names) is a text value for the host, listed by its names.
        [Fact]
        public void A_parameter_choosing_among_named_values_is_described_as_text_listed_by_its_names()
        {
            var choice = new SoldeVik.TelroDor.Internal.EnumValueParameter<System.DayOfWeek>("Tool", "Day");

            GpParameterBase p = GpParameterFactory.CreateParameter(choice);

            Assert.Equal(new[] { "GPString" }, Assert.IsType<StringValueGpParameter>(p).DataType);
            Assert.Contains("Monday", p.Filter);
        }
    }
}
