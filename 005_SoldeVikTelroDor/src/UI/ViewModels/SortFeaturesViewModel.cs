/*
 * Builds the parameter pages for SortFeaturesTool. The constructor reads the tool's parameter set
 * and creates five pages from it: input and output datasets, a sortable field list, a spatial sort
 * order and a field page. It passes them with this view model to InstanceHolder1019.SetPages.
 * Every parameter is looked up with a key produced by StringResourceDecoder.Decrypt from a number.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SortFeatures;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class SortFeaturesViewModel : ToolViewModel<SortFeaturesTool>
{
    public SortFeaturesViewModel(SortFeaturesTool tool, IMapHolder mapSource)
        : base(tool, mapSource)
    {
        var parameters = InstanceHolder0969.GetParameters(tool);

        DataSourceSelectorViewModelEx inputPage = InstanceHolder0979.CreateDataSourceSelector(
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 61554)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(inputPage, StatisticsPropertyType.InputDataPathChangedBy);

        var outputPage = InstanceHolder1029.CreateOutputPage(
            ProviderExtensions.GetValue<IDatasetSource>(parameters, StringResourceDecoder.Decrypt("", 59976)),
            StringResourceDecoder.Decrypt("", 59011));

        // The sort fields parameter is a DatasetQuery<SortOrder>, so the page edits ordered fields
        // each carrying a sort direction. It uses the sortable selector factory with false as its
        // second argument.
        FieldsSelectorSortableViewModel sortFieldsPage = InstanceHolder2129.CreateSortableFieldsSelector(
            ProviderExtensions.GetValue<DatasetQuery<SortOrder>>(parameters, StringResourceDecoder.Decrypt("", 60728)),
            false);
        InstanceHolder1479.SetStatisticsProperty(sortFieldsPage, StatisticsPropertyType.SortFieldsChangedBy);

        // The spatial sort order page is a separate enum selector that sits beside the attribute
        // sort fields.
        EnumSelectorViewModel<SpatialSortOrder> spatialOrderPage = InstanceHolder3108.CreateEnumSelector(
            ProviderExtensions.GetValue<EnumValueParameter<SpatialSortOrder>>(parameters, StringResourceDecoder.Decrypt("", 60613)));
        InstanceHolder1119.SetFlag(spatialOrderPage, false);

        // As in the polygon tools, the field page's second argument comes from the tool via
        // InstanceHolder3118.GetToolValue, converted by InstanceHolder1189.Convert.
        var fieldPage = InstanceHolder1099.CreateFieldPage(
            ProviderExtensions.GetValue<FieldParameter>(parameters, StringResourceDecoder.Decrypt("", 62413)),
            InstanceHolder1189.Convert(InstanceHolder3118.GetToolValue(tool)));

        // Registration happens last, once every page is created.
        InstanceHolder1019.SetPages(this, new ParameterPageViewModel[]
        {
            inputPage,
            outputPage,
            sortFieldsPage,
            spatialOrderPage,
            fieldPage
        });
    }
}
