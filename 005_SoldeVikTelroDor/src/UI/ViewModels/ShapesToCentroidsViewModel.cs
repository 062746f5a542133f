/*
 * Builds the parameter pages for ShapesToCentroidsTool. It reads the tool's parameter set and
 * creates five pages from it: input, output, group-by fields, weight field and centroid location.
 * It then hands them to InstanceHolder1019.SetPages. Each parameter is located by a key decoded
 * from a number by StringResourceDecoder.Decrypt. The input, group-by and weight pages each get a
 * statistics tag identifying which setting they change.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ShapesToCentroids;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class ShapesToCentroidsViewModel : ToolViewModel<ShapesToCentroidsTool>
{
    public ShapesToCentroidsViewModel(ShapesToCentroidsTool tool, IMapHolder mapSource)
        : base(tool, mapSource)
    {
        var parameters = InstanceHolder0969.GetParameters(tool);

        DataSourceSelectorViewModelEx inputPage = InstanceHolder0979.CreateDataSourceSelector(
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 62163)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(inputPage, StatisticsPropertyType.InputDataPathChangedBy);

        var outputPage = InstanceHolder1029.CreateOutputPage(
            ProviderExtensions.GetValue<IDatasetSource>(parameters, StringResourceDecoder.Decrypt("", 61989)),
            StringResourceDecoder.Decrypt("", 57613));

        // Group-by uses InstanceHolder1609 over an ISelectedFieldsParameter with an extra false
        // argument. The weight page below uses InstanceHolder1469 over a plain IFieldParameter, so
        // the two field pages come from different factories.
        FieldsSelectorViewModel groupByPage = InstanceHolder1609.CreateFieldsSelector(
            ProviderExtensions.GetValue<ISelectedFieldsParameter>(parameters, StringResourceDecoder.Decrypt("", 59941)),
            false);
        InstanceHolder1479.SetStatisticsProperty(groupByPage, StatisticsPropertyType.GroupByFieldsChangedBy);

        FieldsSelectorViewModel weightPage = InstanceHolder1469.CreateFieldsSelector(
            ProviderExtensions.GetValue<IFieldParameter>(parameters, StringResourceDecoder.Decrypt("", 61964)));
        // Tagged WeightByFieldChangedBy, distinct from the group-by tag, so the two field pages
        // are recorded separately.
        InstanceHolder1479.SetStatisticsProperty(weightPage, StatisticsPropertyType.WeightByFieldChangedBy);

        // The location enum page is built and then passed to InstanceHolder1119.SetFlag with
        // false, as the enum pages in the other tool view models are.
        EnumSelectorViewModel<CentroidLocation> locationPage = InstanceHolder3098.CreateEnumSelector(
            ProviderExtensions.GetValue<EnumValueParameter<CentroidLocation>>(parameters, StringResourceDecoder.Decrypt("", 63181)));
        InstanceHolder1119.SetFlag(locationPage, false);

        // All five pages exist and are tagged before registration.
        InstanceHolder1019.SetPages(this, new ParameterPageViewModel[]
        {
            inputPage,
            outputPage,
            groupByPage,
            weightPage,
            locationPage
        });
    }
}
