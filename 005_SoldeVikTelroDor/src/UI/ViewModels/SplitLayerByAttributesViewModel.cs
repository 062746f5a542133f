/*
 * Builds the parameter pages for SplitLayerByAttributesTool. The constructor reads the tool's
 * parameter set and creates four pages from it: input, output, group-by fields and naming. It then
 * gives them to InstanceHolder1019.SetPages. The output and naming pages both read the output type
 * enum under the same key, so they are bound to one parameter. The output page takes that enum
 * through a cast of GetParameter's result, while the naming page takes it through typed GetValue.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SplitLayerByAttributes;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class SplitLayerByAttributesViewModel : ToolViewModel<SplitLayerByAttributesTool>
{
    public SplitLayerByAttributesViewModel(SplitLayerByAttributesTool tool, IMapHolder mapSource)
        : base(tool, mapSource)
    {
        var parameters = InstanceHolder0969.GetParameters(tool);

        // The input entry is fetched with GetParameter and cast. A wrong type under this key makes
        // the cast throw InvalidCastException.
        DataSourceSelectorViewModelEx inputPage = InstanceHolder0979.CreateDataSourceSelector(
            (IDataSourceCollection2)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decrypt("", 62681)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(inputPage, StatisticsPropertyType.InputDataPathChangedBy);

        // The output page is not the usual CreateOutputPage. It combines the map, an output data
        // source collection and the output type enum in one page.
        var outputPage = InstanceHolder3128.CreatePage(
            mapSource,
            (IDataSourceCollection2)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decrypt("", 59832)),
            (EnumValueParameter<SplitByAttributesOutputType>)InstanceHolder1359.GetParameter(parameters, StringResourceDecoder.Decrypt("", 59222)));

        FieldsSelectorViewModel groupByPage = InstanceHolder1609.CreateFieldsSelector(
            ProviderExtensions.GetValue<ISelectedFieldsParameter>(parameters, StringResourceDecoder.Decrypt("", 57884)),
            false);
        InstanceHolder1479.SetStatisticsProperty(groupByPage, StatisticsPropertyType.GroupByFieldsChangedBy);

        // The naming page gets the tool plus three parameters: a naming field, the dataset name
        // postfix type, and the same output type enum given to the output page.
        var namingPage = InstanceHolder3138.CreatePage(
            tool,
            ProviderExtensions.GetValue<FieldParameter>(parameters, StringResourceDecoder.Decrypt("", 59260)),
            ProviderExtensions.GetValue<EnumValueParameter<DatasetNamePostfixType>>(parameters, StringResourceDecoder.Decrypt("", 60058)),
            ProviderExtensions.GetValue<EnumValueParameter<SplitByAttributesOutputType>>(parameters, StringResourceDecoder.Decrypt("", 59222)));

        // The pages are registered only after all four have been built.
        InstanceHolder1019.SetPages(this, new ParameterPageViewModel[]
        {
            inputPage,
            outputPage,
            groupByPage,
            namingPage
        });
    }
}
