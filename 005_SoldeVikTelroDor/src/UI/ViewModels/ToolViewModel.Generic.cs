using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// Generic base class for ToolViewModel to differentiate between ToolViewModels using ContentControl.ContentTemplateSelector
/// </summary>
public abstract class ToolViewModel<TTool> : ToolViewModel where TTool : IToolDefinition
{
    protected ToolViewModel(TTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
    }
}
