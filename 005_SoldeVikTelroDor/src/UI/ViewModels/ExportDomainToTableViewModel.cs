using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ExportDomainToTableViewModel : ToolSimpleWindowViewModel
    {
        public ExportDomainToTableViewModel(IToolDefinition tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            this.ParameterPages = new ParameterPageViewModel[]
            {
                new PathSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(""), InstanceHolder01011.GetInputFilter(tool)),
                new DomainsSelectorViewModel(tool.Parameters.GetValue<EnumChoiceParameter<DomainValueParameter>>(""), false),
                new StringViewModel(tool.Parameters.GetValue<ITextParameter>(""))
                {
                    IsRequired = true,
                    ValidateAsTableName = true
                }
            };
        }
    }
}
