/*
 * Builds the parameter pages for two export tools, one that writes a table to a file and one that
 * writes point coordinates. Each constructor fetches the tool's parameters by name, asking
 * GetValue for the type each page expects, and wraps each in a page view model. AddPages then
 * receives the pages in array order. The map holder goes to the base class and to the input
 * selector, and for coordinates also to the options page.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ExportCoordinates;
using SoldeVik.TelroDor.Tools.ExportToFile;
using SoldeVik.TelroDor.Tools.Statistics;
using static SoldeVik.TelroDor.Tools.ExportToFile.Export2FileTool.ParameterNames;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class Export2FileViewModel : ToolViewModel<Export2FileTool>
    {
        public Export2FileViewModel(Export2FileTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // The page order in this array is the order passed to AddPages. Only the input and
            // field pages set ChangedByStatisticsProperty, which ties edits of those two
            // parameters to their statistics properties. The delimiter takes two pages: an enum
            // choice and a separate free-text CustomDelimiter string. The last page groups three
            // parameters into one options view.
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(InputTable), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<Internal.IFileParameter>(OutputFile), Export2FileTool.ToolNameToGenerateDefaultPath),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<ISelectedFieldsParameter>(Export2FileTool.ParameterNames.Fields), false) { ChangedByStatisticsProperty = StatisticsPropertyType.FieldsToExportChangedBy },
                new EnumSelectorViewModel<DelimiterType>(tool.Parameters.GetValue<EnumValueParameter<DelimiterType>>(Delimiter)),
                new StringViewModel(tool.Parameters.GetValue<FieldParameter>(CustomDelimiter)),
                new UI.Tools.Export2File.OptionsViewModel(tool.Parameters.GetValue<IParameter>(DomainSubtypeDescriptions), tool.Parameters.GetValue<Internal.IBooleanParameter>(FieldAliases), tool.Parameters.GetValue<Internal.IBooleanParameter>(OpenFile))
            };

            AddPages(parameters);
        }
    }

    public class ExportCoordinatesViewModel : ToolViewModel<ExportCoordinatesTool>
    {
        public ExportCoordinatesViewModel(ExportCoordinatesTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // Unlike the table export, the names here are string literals with mixed casing
            // ("inFeatures", "xyConvertMode"), so each must match exactly the name the coordinates
            // tool registers. The output file page gets tool.Name, whereas the table export passes
            // ToolNameToGenerateDefaultPath.
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>("inFeatures"), mapSource, null) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<Internal.IFileParameter>("OutputFile"), tool.Name),
                new ParametersSelectorViewModel<CoordinateParameter>(tool.Parameters.GetValue<EnumChoiceParameter<CoordinateParameter>>("Coordinates"), false),
                new EnumSelectorViewModel<ExportPointCategory>(tool.Parameters.GetValue<EnumValueParameter<ExportPointCategory>>("PointType")),
                new UI.Tools.ExportCoordinates.OptionsViewModel(mapSource, tool.Parameters.GetValue<SpatialReferenceParameter>("OutputCoordinateSystem"), tool.Parameters.GetValue<EnumValueParameter<XyConvertMode>>("xyConvertMode"), tool.Parameters.GetValue<ISelectedFieldsParameter>("OutFields"))
            };
            
            AddPages(parameters);
        }
    }
}
