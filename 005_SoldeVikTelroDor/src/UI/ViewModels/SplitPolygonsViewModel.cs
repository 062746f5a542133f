/*
 * Builds the parameter pages for SplitPolygonsTool. The constructor reads the tool's parameter set
 * and creates five pages from it: input, output, split source, field and buffer. It registers them
 * through InstanceHolder1019.SetPages. The split source collection is read under one key for both
 * the split page and the buffer page, so both work on the same parameter. mapSource goes to the
 * base class and to the two data source selectors.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SplitPolygons;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class SplitPolygonsViewModel : ToolViewModel<SplitPolygonsTool>
{
    public SplitPolygonsViewModel(SplitPolygonsTool tool, IMapHolder mapSource)
        : base(tool, mapSource)
    {
        var parameters = InstanceHolder0969.GetParameters(tool);

        DataSourceSelectorViewModelEx inputPage = InstanceHolder0979.CreateDataSourceSelector(
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 61581)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(inputPage, StatisticsPropertyType.InputDataPathChangedBy);

        // The output page's second argument is not a decoded string as in the other tool view
        // models. It comes from SingletonHolder1505.GetOutputName(tool).
        var outputPage = InstanceHolder1029.CreateOutputPage(
            ProviderExtensions.GetValue<IDatasetSource>(parameters, StringResourceDecoder.Decrypt("", 59780)),
            SingletonHolder1505.GetOutputName(tool));

        // The splitting data source gets its own selector, tagged SplitDataPathChangedBy, separate
        // from the input page's tag.
        DataSourceSelectorViewModelEx splitPage = InstanceHolder0979.CreateDataSourceSelector(
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 61300)),
            mapSource,
            null);
        InstanceHolder0989.SetStatisticsProperty(splitPage, StatisticsPropertyType.SplitDataPathChangedBy);

        // The field page's second argument is read from the tool by
        // InstanceHolder3148.GetToolValue and converted by InstanceHolder1189.Convert.
        var fieldPage = InstanceHolder1099.CreateFieldPage(
            ProviderExtensions.GetValue<FieldParameter>(parameters, StringResourceDecoder.Decrypt("", 62163)),
            InstanceHolder1189.Convert(InstanceHolder3148.GetToolValue(tool)));

        // The buffer page combines four parameters: a BufferType enum, a range, a FieldSelector,
        // and the split source collection also used by splitPage.
        var bufferPage = InstanceHolder3158.CreatePage(
            ProviderExtensions.GetValue<EnumValueParameter<BufferType>>(parameters, StringResourceDecoder.Decrypt("", 60899)),
            ProviderExtensions.GetValue<IRangeParameter>(parameters, StringResourceDecoder.Decrypt("", 60787)),
            ProviderExtensions.GetValue<FieldSelector>(parameters, StringResourceDecoder.Decrypt("", 59138)),
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 61300)));

        // Registration comes last, with every page already built.
        InstanceHolder1019.SetPages(this, new ParameterPageViewModel[]
        {
            inputPage,
            outputPage,
            splitPage,
            fieldPage,
            bufferPage
        });
    }
}
