/*
 * Builds the Near tool's parameter pages and decides whether running the tool needs a confirmation
 * dialog. The constructor fetches each parameter from the tool's collection by name and wraps it
 * in a page view model. NeedConfirmation asks the tool first. Only when the tool reports that
 * confirmation is needed does it build its own question; otherwise it defers to the base class.
 */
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
            // Six pages are added. The two data source pages also name which statistics property
            // is tagged when their selection changes.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(NearParameterName._IN_FEATURES), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceMultipleSelectorViewModel(tool.Parameters.GetValue<IDataSourceCollection2>(NearParameterName._CANDIDATE_FEATURES), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.CandidateDataPathChangedBy },
                new UI.Tools.Near.OutputTypeViewModel(
                    tool.Parameters.GetValue<EnumValueParameter<NearOutputType>>(NearParameterName.OUTPUT_TYPE),
                    tool.Parameters.GetValue<IDatasetSource>(NearParameterName._OUTPUT_FEATURE_CLASS),
                    tool.Parameters.GetValue<IDatasetSource>(NearParameterName._OUTPUT_TABLE_PATH),
                    NearUITool.ToolNameToGenerateDefaultPath
                    ),
                new UI.Tools.Near.DistanceViewModel(
                    tool.Parameters.GetValue<EnumValueParameter<NearMethodType>>(NearParameterName._METHOD),
                    tool.Parameters.GetValue<EnumValueParameter<Units>>(NearParameterName._DISTANCE_UNIT)
                    ),
                new ParametersSelectorViewModel<NearParameter>(tool.Parameters.GetValue<IParameterSet<NearParameter>>(NearParameterName._EXT_PROPERTIES), false),
                new UI.Tools.Near.OptionsViewModel(
                    tool.Parameters.GetValue<IParameter>(NearParameterName._CLOSEST_COUNT),
                    tool.Parameters.GetValue<LinearUnitParameter>(NearParameterName._SEARCH_RADIUS)
                    )
            );
        }

        protected override async Task<Tuple<bool, ConfirmationDialogSettings>> NeedConfirmation(IToolDefinition tool, IParameterCollection parameters)
        {
            // If `_tool` is not a NearUITool, the cast yields null and the flag starts false, so
            // the base class decides.
            var nearUITool = _tool as NearUITool;
            bool modifiesInput = nearUITool != null;
            if (modifiesInput)
            {
                // The tool's own check is awaited only when the cast succeeded, which avoids a
                // null dereference.
                modifiesInput = await nearUITool.IsConfirmationNeeded();
            }

            if (!modifiesInput)
                return await base.NeedConfirmation(tool, parameters);

            // TryGetValue leaves datasetName null when DATASET_PATH has no display name.
            // string.Format then inserts empty text, so the question is still built.
            string datasetName;
            ((EnumChoiceParameter<NearParameter>)parameters[NearParameterName._EXT_PROPERTIES]).DisplayNames.TryGetValue(NearParameter.DATASET_PATH, out datasetName);

            var confirmSettings = new ConfirmationDialogSettings();
            {
                confirmSettings.Question = string.Format(UI.Properties.Resources.Near_ShortDatasetPathField_Confirmation, datasetName);
            }
            // Returns true together with the custom question, replacing the base class's decision.
            return new Tuple<bool, ConfirmationDialogSettings>(true, confirmSettings);
        }
    }
}
