/*
 * Builds the parameter pages for SquareOffPolygonsTool: input and output feature selectors, a
 * coordinate system option with its spatial reference, a maximum deviation distance and an id
 * field page.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.SquareOffPolygons;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class SquareOffPolygonsViewModel : ToolViewModel<SquareOffPolygonsTool>
    {
        public SquareOffPolygonsViewModel(SquareOffPolygonsTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // The OutputCS option page comes right before the spatial reference page it pairs
            // with. MaxDeviation is read through the untyped Parameters indexer and an unqualified
            // ParameterNames, unlike the other typed GetValue lookups.
            // InstanceHolder1099.CreateIdField builds the last page from the id field name
            // parameter and tool.IdField?.FieldName, which passes null when the tool has no
            // IdField.
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(SquareOffPolygonsTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(SquareOffPolygonsTool.ParameterNames.OutputFeatures), tool.Name),
                new EnumSelectorViewModel<OutputCSSource>(tool.Parameters.GetValue<EnumValueParameter<OutputCSSource>>(SquareOffPolygonsTool.ParameterNames.OutputCSOption)),
                new SpatialReferenceSelectorViewModel(tool.Parameters.GetValue<SpatialReferenceParameter>(SquareOffPolygonsTool.ParameterNames.OutputCS), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.OutputSpatialReferenceChangedBy },
                new DistanceSelectorViewModel(tool.Parameters[ParameterNames.MaxDeviation]),
                InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(SquareOffPolygonsTool.ParameterNames.IdFieldName), tool.IdField?.FieldName),
            });
        }
    }
}
