/*
 * Builds the parameter pages for TableStatisticsTool: an input data source, an output dataset, the
 * fields to summarize, and two enum choice lists for statistics and field properties. Parameter
 * names come from the Strings class rather than a tool-level ParameterNames type.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.TableStatistics;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class TableStatisticsViewModel : ToolViewModel<TableStatisticsTool>
    {
        public TableStatisticsViewModel(TableStatisticsTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // The fields selector and both ParametersSelectorViewModel pages receive false as
            // their second argument. Of the three, only the fields page assigns a
            // ChangedByStatisticsProperty, InputFieldsChangedBy. The output page gets tool.Name,
            // as in the other tool windows.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>(Strings.InputDataSourceParameterName), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(Strings.OutputDataSourceParameterName), tool.Name),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<ISelectedFieldsParameter>(Strings.OutputFieldTypeParameterName), false) { ChangedByStatisticsProperty = StatisticsPropertyType.InputFieldsChangedBy },
                new ParametersSelectorViewModel<FieldStatistics>(tool.Parameters.GetValue<EnumChoiceParameter<FieldStatistics>>(Strings.StatisticsParameterName), false),
                new ParametersSelectorViewModel<FieldProperties>(tool.Parameters.GetValue<EnumChoiceParameter<FieldProperties>>(Strings.FieldPropertiesParameterName), false));
        }
    }
}
