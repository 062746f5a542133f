/*
 * Sets up the pages for the GPX export tool: input features from the map, output file, geometry
 * type, attribute choice, a flag for keeping extra attributes, and an options page that pairs the
 * time zone with a zero-date flag. The tool's ParameterNames constants are the lookup keys, and
 * the pages reach AddPages in the order listed.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GPX.ExportToGpx;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class Export2GpxViewModel : ToolViewModel<Export2GpxTool>
    {
        public Export2GpxViewModel(Export2GpxTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // The boolean settings are fetched as the concrete BooleanParameter type, not through
            // the Internal.IBooleanParameter interface used by the table export. The time zone
            // comes from a DictionaryParameter.
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(Export2GpxTool.ParameterNames.InputFeatures), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<Internal.IFileParameter>(Export2GpxTool.ParameterNames.OutputFile), tool.Name),
                new EnumSelectorViewModel<GpxObjectType>(tool.Parameters.GetValue<EnumValueParameter<GpxObjectType>>(Export2GpxTool.ParameterNames.GeometryType)),
                new ParametersSelectorViewModel<GPXAttributeTypes>(tool.Parameters.GetValue<EnumChoiceParameter<GPXAttributeTypes>>(Export2GpxTool.ParameterNames.Attributes), false),
                new BooleanViewModel(tool.Parameters.GetValue<BooleanParameter>(Export2GpxTool.ParameterNames.KeepAdditionalAttributes)),
                new UI.Tools.ExportToGpx.OptionsViewModel(tool.Parameters.GetValue<DictionaryParameter>(Export2GpxTool.ParameterNames.TimeZone), tool.Parameters.GetValue<BooleanParameter>(Export2GpxTool.ParameterNames.ZeroDate))
            };

            AddPages(parameters);
        }
    }
}
