using SoldeVik.TelroDor.Internal;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class EditInExcelViewModel : ToolSimpleWindowViewModel
    {
        public EditInExcelViewModel(IToolDefinition tool, IMapHolder mapSource, IMapNode selectedItem = null) : base(tool, mapSource)
        {

            this.ParameterPages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(this.Parameters.GetValue<IDataSourceCollection2>(""), mapSource, selectedItem)
                {
                    ShowSelectedFeaturesOption = false,
                    ShowDefinitionQueryOption = false,
                    ShowFilterOption = false,
                    ShowSpatialFilterOption = false,
                    StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new FieldsSelectorViewModel(this.Parameters.GetValue<ISelectedFieldsParameter>(""), true)
                {
                    StatisticsProperty = StatisticsPropertyType.FieldsToExportChangedBy
                }
            };
        }

        protected override bool ConfirmSuccess => false;
    }
}
