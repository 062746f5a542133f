/*
 * Builds the three parameter pages for the add-XYZ tool: each page view model wraps one or more of
 * the tool's parameters, fetched by string key and cast to the parameter type that page expects.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Tools.AddXYZ.AddXYZTool;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.AddXYZ;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class AddXYZViewModel : ToolViewModel<AddXYZTool>
  {
    public AddXYZViewModel(AddXYZTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      // The string keys must match the names under which the tool holds its parameters; the
      // options page alone takes three parameters (point location, spatial reference and angular
      // units format) plus the map source.
      AddPages(
        new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>("in_features"), mapSource)
        {
          ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
        },
        new ParametersSelectorViewModel<CoordinateParameter>(tool.Parameters.GetValue<EnumChoiceParameter<CoordinateParameter>>("fields"), false),
        new UI.Tools.AddXYZ.OptionsViewModel(mapSource, tool.Parameters.GetValue<EnumValueParameter<PointLocation>>("point_location"), tool.Parameters.GetValue<SpatialReferenceParameter>("spatial_ref"),
          tool.Parameters.GetValue<EnumValueParameter<XyConvertMode>>("angular_units_format"))
      );
    }
  }
}
