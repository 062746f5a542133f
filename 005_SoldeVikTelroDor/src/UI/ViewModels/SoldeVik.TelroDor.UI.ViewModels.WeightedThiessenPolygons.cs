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
            Pages = new ParameterPageViewModel[]
            {
                _inputFeaturesSelectorVM = new DataSourceSelectorViewModelEx(tool.InputFeatures, mapSource) { DataSourcePropChangedStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new SpatialReferenceSelectorViewModel(tool.OutputSpatialReference, "Select SR"),
                _extentSelectorVM = new ExtentSelectorViewModel(tool.ProcessingExtent, mapSource) { ProcessingExtentPolygon = tool.ProcessingExtentPolygon },
                new FieldsSelectorViewModel(tool.WeightByField) { FieldsPropChangedStatistics = StatisticsPropertyType.WeightByFieldChangedBy },
                new DistanceSelectorViewModel(tool.SearchRadius) { ShowMaximumDistanceOption = false, AllowEmptyValue = false },
                new IdFieldsSelectorViewModel(tool.OutputColumnFields, tool.ListTableParams.Name)
            };
        }


        // When a parameter changes this is called
        protected override async void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
        {
            base.OnParameterPropertyChanged(parameter, parameterPropertyName);

            if (parameter.Name == "CmpFn" && parameterPropertyName == "Value")
            {
                IToolDefinition tool = _tool;
                IParameterCollection parameters = Parameters;

                await tool.ValidateInputsOffTheUIThread(parameters?["Input"], forceVendorTools: false, forceUnmanagedTools: false);

                _inputFeaturesSelectorVM.AdaptInputParamUsingSelectedLayer();
            }
        }


        protected override void SaveUIValues()
        {
            base.SaveUIValues();

            _tool.ProcessingExtentPolygon = _extentSelectorVM.ProcessingExtentPolygon;
        }


        protected override void LoadUIValues()
        {
            base.LoadUIValues();

            _extentSelectorVM.ProcessingExtentPolygon = _tool.ProcessingExtentPolygon;
        }
    }
}
