/*
 * Assembles the input pages for the geometry calculation tool by taking its parameters from the
 * tool's collection by string key and wrapping each in an editor view model. The keys must match
 * the names the tool registers, and GetValue is typed, so a renamed or retyped parameter breaks
 * this constructor.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class CalculateGeometryViewModel : ToolViewModel<CalculateGeometryTool>
    {
        public CalculateGeometryViewModel(CalculateGeometryTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>("in_features"), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new ParametersSelectorViewModel<GeometryParameter>(tool.Parameters.GetValue<EnumChoiceParameter<GeometryParameter>>("fields"), false),
                new UI.Tools.CalculateGeometry.OptionsViewModel(mapSource, tool.Parameters.GetValue<EnumValueParameter<Units>>("unknown_sr_units"), tool.Parameters.GetValue<SpatialReferenceParameter>("spatial_ref"),
                    tool.Parameters.GetValue<EnumValueParameter<Units>>("geo_units"), tool.Parameters.GetValue<EnumValueParameter<MeasurementType>>("measurement_type"))
            );
        }
    }
}
