using System.Linq;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.CreateFishnet;
using SoldeVik.TelroDor.Tools.FindMultipart;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Tools.ConvertGridToContours;
using SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures;
using SoldeVik.TelroDor.UI.ViewModels;
using Xunit;
using FishnetOptionsViewModel = SoldeVik.TelroDor.UI.Tools.CreateFishnet.OptionsViewModel;

namespace TelroDor.Tests.AddIn
{
    // The fishnet, contours and find multipart tool windows: the pages set up the values the tool gets and let the window run only when its options are complete.
    public class ToolOptionsPageTests
    {
        [Fact]
        public void Fishnet_options_page_offers_polygons_only_for_hexagonal_cells()
        {
            IParameterCollection p = new CreateFishnetTool().Parameters;
            var cellShape = (EnumValueParameter<FishnetCellShape>)p["CellShape"];
            var geometryType = (EnumValueParameter<FishnetGeometryType>)p["FishnetGeometryType"];
            var page = new FishnetOptionsViewModel(null, cellShape, geometryType, (DoubleValueParameter)p["xtFishnetAngleHidden"], (SourceItemList)p["MaskLayer"]);
            geometryType.Value = FishnetGeometryType.POLYLINE;

            cellShape.Value = FishnetCellShape.HEXAGONAL;
            page.Refresh();
            Assert.Equal(new[] { FishnetGeometryType.POLYGON }, geometryType.Values);
            Assert.Equal(FishnetGeometryType.POLYGON, geometryType.Value);

            cellShape.Value = FishnetCellShape.RECTANGULAR;
            page.Refresh();
            geometryType.Value = FishnetGeometryType.POLYLINE;
            Assert.Equal(FishnetGeometryType.POLYLINE, geometryType.Value);
        }

        [Fact]
        public void Contour_definition_page_is_complete_only_with_an_interval_a_base_and_a_z_factor()
        {
            DoubleValueParameter Value(string name) => new DoubleValueParameter("GridToContours", name, ParameterType.Optional);
            var page = new ContoursDefinitionViewModel(null, new IntValueParameter("GridToContours", "band", ParameterType.Optional), Value("interval"), Value("base"), Value("zfactor"));
            page.BaseContourViewModel.Value = 0;
            page.ZFactorViewModel.Value = 1;

            Assert.False(page.Complete);
            page.ContourIntervalViewModel.Value = 10;
            Assert.True(page.Complete);
        }

        [Fact]
        public void Find_multipart_options_need_a_selection_a_zoom_or_a_named_count_field()
        {
            IParameterCollection p = new FindMultipartFeaturesTool().Parameters;
            var select = new BooleanViewModel((BooleanParameter)p[FindMultipartFeaturesTool.SelectMultipartsParamName]) { Value = false };
            var zoom = new BooleanViewModel((BooleanParameter)p[FindMultipartFeaturesTool.ZoomToMultipartsParamName]) { Value = false };
            var field = new StringViewModel((FieldParameter)p[FindMultipartFeaturesTool.MultipartsFieldParamName]) { Value = "<None>" };
            var page = InstanceHolder2308.CreateGroup(string.Empty, new ParameterPageViewModel[] { select, zoom, field });

            Assert.False(page.Complete);
            field.Value = "PARTS";
            Assert.True(page.Complete);
        }
    }
}
