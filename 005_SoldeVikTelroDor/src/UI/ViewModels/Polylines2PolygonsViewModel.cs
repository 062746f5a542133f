/*
 * Builds the seven parameter pages for Polylines2PolygonsTool from the tool's parameter set and
 * registers them with this view model through InstanceHolder1019.SetPages. Two lookup styles are
 * mixed. ProviderExtensions.GetValue<T> is typed. InstanceHolder1359.GetParameter returns an
 * object that is cast, and the cast throws InvalidCastException if the entry under that key has
 * another type. mapSource reaches both data source selectors and the base class. Field, data
 * source and distance pages are tagged with a StatisticsPropertyType that names the setting they
 * change.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.PolylinesToPolygons;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class Polylines2PolygonsViewModel : ToolViewModel<Polylines2PolygonsTool>
{
    public Polylines2PolygonsViewModel(Polylines2PolygonsTool tool, IMapHolder mapSource)
        : base(tool, mapSource)
    {
        var parameters = InstanceHolder0969.GetParameters(tool);

        DataSourceSelectorViewModelEx inputPage = InstanceHolder0979.CreateDataSourceSelector(
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 61002)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(inputPage, StatisticsPropertyType.InputDataPathChangedBy);

        var outputPage = InstanceHolder1029.CreateOutputPage(
            ProviderExtensions.GetValue<IDatasetSource>(parameters, StringResourceDecoder.Decrypt("", 62097)),
            StringResourceDecoder.Decrypt("", 60203));

        // The group-by and order-by pages come from the same factory, and each reads an
        // IFieldParameter under its own key. They differ only in the statistics tag applied
        // afterwards.
        FieldsSelectorViewModel groupByPage = InstanceHolder1469.CreateFieldsSelector(
            ProviderExtensions.GetValue<IFieldParameter>(parameters, StringResourceDecoder.Decrypt("", 63492)));
        InstanceHolder1479.SetStatisticsProperty(groupByPage, StatisticsPropertyType.GroupByFieldsChangedBy);

        // Unlike the other enum pages, the algorithm parameter is obtained through GetParameter
        // and a direct cast rather than GetValue.
        EnumSelectorViewModel<PolygonBuildingAlgorithm> algorithmPage = InstanceHolder3088.CreateEnumSelector(
            (EnumValueParameter<PolygonBuildingAlgorithm>)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decrypt("", 59039)));
        InstanceHolder1119.SetFlag(algorithmPage, false);

        FieldsSelectorViewModel orderByPage = InstanceHolder1469.CreateFieldsSelector(
            ProviderExtensions.GetValue<IFieldParameter>(parameters, StringResourceDecoder.Decrypt("", 59447)));
        InstanceHolder1479.SetStatisticsProperty(orderByPage, StatisticsPropertyType.OrderByFieldsChangedBy);

        // The distance page is driven by a range parameter, and InstanceHolder1059.SetFlag is
        // passed false for it.
        DistanceSelectorViewModel distancePage = InstanceHolder1049.CreateDistanceSelector(
            ProviderExtensions.GetValue<IRangeParameter>(parameters, StringResourceDecoder.Decrypt("", 58534)));
        InstanceHolder1059.SetFlag(distancePage, false);

        // A second data source selector, built like the input page but over the label entry,
        // obtained by cast. Its changes are tracked separately as LabelDataPathChangedBy.
        DataSourceSelectorViewModelEx labelPage = InstanceHolder0979.CreateDataSourceSelector(
            (IDataSourceCollection2)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decrypt("", 60062)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(labelPage, StatisticsPropertyType.LabelDataPathChangedBy);

        // Pages are registered only after all seven have been built and tagged.
        InstanceHolder1019.SetPages(this, new ParameterPageViewModel[]
        {
            inputPage,
            outputPage,
            groupByPage,
            algorithmPage,
            orderByPage,
            distancePage,
            labelPage
        });
    }
}
