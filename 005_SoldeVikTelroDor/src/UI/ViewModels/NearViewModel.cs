using System;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.Near;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class NearViewModel : ToolViewModel<NearUITool>
    {

        public NearViewModel(NearUITool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            PageViewModels.AddRange(new ParameterPageViewModel[]{
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(nameof(NearParameter.DATASET_PATH)), mapSource) { ShowStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceMultipleSelectorViewModel(tool.Parameters.GetValue<IDataSourceCollection2>(nameof(NearParameter.NEAR_FEATURES)), mapSource) { ShowStatistics = StatisticsPropertyType.CandidateDataPathChangedBy },
                new EnumAsBooleanViewModel<NearOutputType>(
                    tool.Parameters.GetValue<EnumValueParameter<NearOutputType>>(nameof(NearParameter.OUTPUT_TYPE)),
                    tool.Parameters.GetValue<IDatasetSource>(nameof(NearParameter.OUT_TABLE)),
                    tool.Parameters.GetValue<IDatasetSource>(nameof(NearParameter.OUT_XYLINES)),
                    tool.OutputType
                    ),
                new SearchRadiusSetterViewModel(
                    tool.Parameters.GetValue<EnumValueParameter<NearMethodType>>(nameof(NearParameter.METHOD)),
                    tool.Parameters.GetValue<EnumValueParameter<Units>>(nameof(NearParameter.UNIT))
                    ),
                new ParameterPageViewModel(tool.Parameters.GetValue<IParameterSet<NearParameter>>(nameof(NearParameter.LOCATION)), false),
                new FeatureLayerSelectorViewModel(
                    tool.Parameters.GetValue<IParameter>(nameof(NearParameter.NEAR_ID_FIELD)),
                    tool.Parameters.GetValue<LinearUnitParameter>(nameof(NearParameter.SEARCH_RADIUS))
                    )
            });
        }

        protected override async Task<Tuple<bool, ConfirmationDialogSettings>> NeedConfirmation(IToolDefinition tool, IParameterCollection parameters)
        {
            var nearUITool = _tool as NearUITool;
            bool modifiesInput = nearUITool != null;
            if (modifiesInput)
            {
                modifiesInput = await nearUITool.ModifiesInputAsync();
            }

            if (!modifiesInput)
                return await base.NeedConfirmation(tool, parameters);

            string datasetName;
            ((EnumChoiceParameter<NearParameter>)parameters["ParameterNames"]).DisplayNames.TryGetValue(NearParameter.DATASET_PATH, out datasetName);

            var confirmSettings = new ConfirmationDialogSettings();
            {
                confirmSettings.Owner = OwnerWindow;
                confirmSettings.MarkdownMessage = string.Format(Properties.Resources.NearInputWillBeModified, datasetName);
            }
            return new Tuple<bool, ConfirmationDialogSettings>(true, confirmSettings);
        }
    }
}
