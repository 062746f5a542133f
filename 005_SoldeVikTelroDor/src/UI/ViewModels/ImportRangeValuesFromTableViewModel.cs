using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ImportRangeValuesFromTableViewModel : ToolSimpleWindowViewModel
    {
        public ImportRangeValuesFromTableViewModel(IToolDefinition tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.Parameters.GetValue<IDataSourceCollection2>("inputFeatureClass"), mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>("valueInputField")).SubscribeTo(StatisticsPropertyType.ValueFieldChangedBy),
            };
        }
    }
}
