using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ImportCodedValuesFromTableViewModel : ToolSimpleWindowViewModel
    {
        public ImportCodedValuesFromTableViewModel(IToolDefinition tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.Parameters.GetValue<IDataSourceCollection2>("inputFeatureClass"), mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>("codeInputField")).SubscribeTo(StatisticsPropertyType.CodeFieldChangedBy),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<IFieldParameter>("descriptionInputField")).SubscribeTo(StatisticsPropertyType.DescriptionFieldChangedBy),
                new EnumSelectorViewModel<DomainUpdateOption>(tool.Parameters.GetValue<EnumValueParameter<DomainUpdateOption>>("updateMethod")).WithRequired(false),
            };
        }
    }
}
