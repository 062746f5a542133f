using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.EliminateSlivers;
using SoldeVik.TelroDor.Tools.FillHoles;
using SoldeVik.TelroDor.UI.Tools.FillHoles;
using SoldeVik.TelroDor.UI.ViewModels;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The shared selector pages hand what is chosen in them to their tool's parameter.
    public class SelectorPageTests
    {
        [Fact]
        public void Spatial_reference_chosen_in_the_selector_becomes_the_tools_measurement_spatial_reference()
        {
            IParameterCollection p = new FillHolesTool().Parameters;
            var srParameter = (SpatialReferenceParameter)p["spatial_ref"];
            var page = new HoleMaxAreaViewModel(null, (NumericParameter)p["max_area"], srParameter);
            Assert.False(page.MeasurementSpatialReferenceControlVM.Complete);

            var chosen = SpatialReferenceBuilder.CreateSpatialReference(4326).ObtainProxy();
            page.MeasurementSpatialReferenceControlVM.SpatialReference = chosen;

            Assert.Same(chosen, srParameter.SpatialReference);
            Assert.True(page.MeasurementSpatialReferenceControlVM.Complete);
        }

        [Fact]
        public void Enum_selector_page_is_complete_once_its_parameter_holds_a_value()
        {
            var modification = (EnumValueParameter<SliverModificationType>)new EliminateSliversTool().Parameters["modification_type"];
            var page = new EnumSelectorViewModel<SliverModificationType>(modification);
            page.Value = SliverModificationType.MERGE_BY_AREA;

            Assert.True(page.Complete);
        }
    }
}
