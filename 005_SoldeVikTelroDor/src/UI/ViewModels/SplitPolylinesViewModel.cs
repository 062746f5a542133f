/*
 * Builds the parameter pages for SplitPolylinesTool on the generic ToolViewModel base. Each
 * parameter is looked up by a string literal name, so a renamed tool parameter must be renamed
 * here as well. The pages pass to AddPages as separate arguments rather than as an array.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.SplitPolylines;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class SplitPolylinesViewModel : ToolViewModel<SplitPolylinesTool>
    {
        public SplitPolylinesViewModel(SplitPolylinesTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // The output page gets tool.Name. SplitPolylineMethodViewModel receives five
            // parameters in one page: segment length, segment count, split data source, tolerance
            // and method. The id field name parameter is shown through a StringViewModel.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>("in_features"), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<OutputFeatureClassParameter>("out_feature_class"), tool.Name),
                new UI.Tools.SplitPolylines.SplitPolylineMethodViewModel(mapSource, tool.Parameters.GetValue<LinearUnitParameter>("m_segmentLength"), tool.Parameters.GetValue<IntValueParameter>("m_segmentCount"),
                    tool.Parameters.GetValue<SourceItemList>("m_splitDataSource"), tool.Parameters.GetValue<LinearUnitParameter>("tolerance"), tool.Parameters.GetValue<EnumValueParameter<SplitPolylineMethod>>("method")),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<FieldSelector>("split_field")),
                new BooleanViewModel(tool.Parameters.GetValue<BooleanParameter>("include_remainder")),
                new StringViewModel(tool.Parameters.GetValue<FieldParameter>("id_field_name")));
        }
    }
}
