using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.UI.Tools.Export2Excel;
using SoldeVik.TelroDor.UI.Tools.ExportDataToKml;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The export windows' options page: the tool window runs only while every page's Error is empty.
    public class ConversionWindowTests
    {
        [Fact]
        public void Table_to_excel_options_page_lets_the_tool_run_with_its_options_checked()
        {
            BooleanParameter Option(string name) => new BooleanParameter("Table2Excel", name);
            var page = new OptionsViewModel(Option("DomainSubtypeDescriptions"), Option("FieldAliases"), Option("ExportRelates"), Option("OpenFile"));
            page.FieldAliasesVM.Value = true;
            page.OpenFileVM.Value = true;

            Assert.Equal(string.Empty, page.Error);
        }

        [Fact]
        public void Kml_boundaries_page_needs_an_extent_only_when_the_export_is_bounded_by_one()
        {
            var page = new ExtractionBoundariesViewModel(null,
                new EnumValueParameter<KmlExtractionBoundariesType>("Export2Kml", "boundaries", ParameterType.Required, ParameterDirection.Input, null),
                new EnvelopeParameter("Export2Kml", "extent", ParameterType.Optional, ParameterDirection.Input),
                new SourceItemList("Export2Kml", "mask", new DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Optional, false));
            page.ExtentControlVM.UseExtent = true;

            page.BoundariesType = KmlExtractionBoundariesType.EXTENT;
            Assert.False(page.Complete);
            page.BoundariesType = KmlExtractionBoundariesType.NO_BOUNDARIES;
            Assert.True(page.Complete);
        }
    }
}
