/*
 * Assembles the pages for the KML export tool. The input uses a multiple-source selector, so
 * several layers can be picked, where the other export tools take a single source. Most of the
 * later pages each gather related parameters into one view: label type with label field, grouping
 * into folders, extraction boundaries against the map extent, six altitude and extrusion settings,
 * and a time type with start and end fields. The last page is an options page holding one
 * image-type selector.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Tools.ExportDataToKml;
using static SoldeVik.TelroDor.Tools.KML.Export2KmlTool.ParameterNames;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class Export2KmlViewModel : ToolViewModel<Export2KmlTool>
    {
        public Export2KmlViewModel(Export2KmlTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            // FoldersViewModel is the only page built with the collection indexer and explicit
            // casts rather than GetValue. If either parameter has another non-null type, the cast
            // throws InvalidCastException while this constructor runs. ShowItemsToolTip is set to
            // false on the label point location and image type selectors. The extraction
            // boundaries page also receives the map holder beside its envelope and source list
            // parameters.
            var parameters = new ParameterPageViewModel[]
            {
                new DataSourceMultipleSelectorViewModel(tool.Parameters.GetValue<IDataSourceCollection2>(InputLayersParamName), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<Internal.IFileParameter>(OutputFileParamName), tool.Name),
                new LabelByViewModel(tool.Parameters.GetValue<EnumValueParameter<KmlLabelByType>>(LabelByTypeParamName),
                    tool.Parameters.GetValue<FieldSelector>(LabelByFieldParamName)),
                new EnumSelectorViewModel<KmlLabelPointLocation>(tool.Parameters.GetValue<EnumValueParameter<KmlLabelPointLocation>>(LabelPointLocationParamName)) { ShowItemsToolTip = false },
                new FoldersViewModel((FieldSelector)tool.Parameters[GroupByParamName], (EnumValueParameter<KmlFoldersType>)tool.Parameters[GroupByFieldParamName]),
                new ExtractionBoundariesViewModel(mapSource, tool.Parameters.GetValue<EnumValueParameter<KmlExtractionBoundariesType>>(MapBoundariesParamName), tool.Parameters.GetValue<EnvelopeParameter>(ExtractGraphicsOutsideBoundariesParamName), tool.Parameters.GetValue<SourceItemList>(UseCurrentMapExtentParamName)),
                new ExtrudeViewModel(tool.Parameters.GetValue<EnumValueParameter<KmlAltitudeType>>(AltitudeParamName), tool.Parameters.GetValue<EnumValueParameter<KmlAltitudeModeType>>(AltitudeModeParamName), tool.Parameters.GetValue<FieldSelector>(AddGroundOverlayParamName),
                    tool.Parameters.GetValue<DoubleValueParameter>(AltitudeTransparentPercentageParamName), tool.Parameters.GetValue<EnumValueParameter<KmlAltitudeUnitsType>>(AbsoluteWidthPixelsParamName), tool.Parameters.GetValue<EnumValueParameter<KmlExtrudeType>>(ExtrudeParamName)),
                new TimeViewModel(tool.Parameters.GetValue<EnumValueParameter<KmlTimeType>>(TimeParamName), tool.Parameters.GetValue<FieldSelector>(StartTimeParamName), tool.Parameters.GetValue<FieldSelector>(EndTimeParamName)),
                new Pages.OptionsPageViewModel(string.Empty, new ParameterPageViewModel[] { new EnumSelectorViewModel<KmlImageType>(tool.Parameters.GetValue<EnumValueParameter<KmlImageType>>(KmlImageTypeParamName)) { ShowItemsToolTip = false } })
            };

            AddPages(parameters);
        }
    }
}
