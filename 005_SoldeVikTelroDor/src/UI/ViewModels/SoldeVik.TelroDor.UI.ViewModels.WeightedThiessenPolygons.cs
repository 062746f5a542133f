/*
 * Builds the weighted Thiessen polygon tool's pages and keeps two of them, the input selector and
 * the extent selector, in fields for later calls. When the input's HasSelection changes, the
 * extent parameter is revalidated before the input selector is told. The extent selector's
 * UseExtent flag is copied from the tool at construction and on load, and back to the tool on
 * save.
 */
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.WeightedThiessenPolygons;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class WeightedThiessenPolygonsViewModel : ToolViewModel<WeightedThiessenPolygonsTool>
    {
        private readonly DataSourceSelectorViewModelEx _inputFeaturesSelectorVM;
        private readonly ExtentSelectorViewModel _extentSelectorVM;

        public WeightedThiessenPolygonsViewModel(WeightedThiessenPolygonsTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // Assigning inside the array initialiser stores the two pages in the readonly fields
            // while adding them in place.
            AddPages(new ParameterPageViewModel[]
            {
                _inputFeaturesSelectorVM = new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(WeightedThiessenPolygonsTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(WeightedThiessenPolygonsTool.ParameterNames.OutputFeatureClass), WeightedThiessenPolygonsTool.ToolNameToGenerateDefaultPath),
                _extentSelectorVM = new ExtentSelectorViewModel(tool.Parameters.GetValue<EnvelopeParameter>(WeightedThiessenPolygonsTool.ParameterNames.Extent), mapSource) { UseExtent = tool.UseExtent },
                new FieldsSelectorViewModel(tool.Parameters.GetValue<FieldSelector>(WeightedThiessenPolygonsTool.ParameterNames.WeightByField)) { ChangedByStatisticsProperty = StatisticsPropertyType.WeightByFieldChangedBy },
                new DistanceSelectorViewModel(tool.Parameters[WeightedThiessenPolygonsTool.ParameterNames.Densify]) { AllowEmpty = false },
                InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(WeightedThiessenPolygonsTool.ParameterNames.IdFieldName), tool.IdField?.FieldName)
            });
        }


        // When a parameter changes this is called
        protected override async void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
        {
            base.OnParameterPropertyChanged(parameter, parameterPropertyName);

            // Only a HasSelection change on the input features triggers the refresh; any other
            // parameter or property stops after the base call.
            if (parameter.Name == WeightedThiessenPolygonsTool.ParameterNames.InputFeatures && parameterPropertyName == nameof(SourceItemList.HasSelection))
            {
                IToolDefinition tool = _tool;
                IParameterCollection parameters = Parameters;

                // Awaiting keeps OnDependentParameterChanged after validation, so the input
                // selector sees the extent as it stands once validated; a null Parameters passes
                // null here.
                await tool.ValidateParameter(parameters?[WeightedThiessenPolygonsTool.ParameterNames.Extent], false, false);

                _inputFeaturesSelectorVM.OnDependentParameterChanged();
            }
        }


        protected override void SaveUIValues()
        {
            // Base values are saved first, then the extent selector's flag is pushed to the tool.
            base.SaveUIValues();

            ((WeightedThiessenPolygonsTool)_tool).UseExtent = _extentSelectorVM.UseExtent;
        }


        protected override void LoadUIValues()
        {
            base.LoadUIValues();

            _extentSelectorVM.UseExtent = ((WeightedThiessenPolygonsTool)_tool).UseExtent;
        }
    }
}
