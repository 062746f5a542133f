/*
 * Builds the center line tool's pages: an input feature selector tied to the map, an output
 * selector that takes its default from the tool's path name, and an ID-field page. Parameter names
 * come through the CenterLinesNames alias for the tool's ParameterNames.
 */
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.CenterLines;
using SoldeVik.TelroDor.Tools.Statistics;

using CenterLinesNames = SoldeVik.TelroDor.Tools.CenterLines.ConvertPolygonsToCenterLinesTool.ParameterNames;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ConvertPolygonsToCenterLinesViewModel : ToolViewModel<ConvertPolygonsToCenterLinesTool>
    {
        public ConvertPolygonsToCenterLinesViewModel(ConvertPolygonsToCenterLinesTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(CenterLinesNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(CenterLinesNames.OutputFeatures), ConvertPolygonsToCenterLinesTool.ToolNameToGenerateDefaultPath),
                InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(CenterLinesNames.IdFieldName), tool.IdField?.FieldName)
            });
        }
    }
}
