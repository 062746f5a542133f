using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.Common.Options
{
    /// <summary>
    /// The option a tool with a help topic offers: its documentation, opened through the window's help command.
    /// </summary>
    internal sealed class DocumentationOption : IOption
    {
        public string Name => Properties.Resources.DocumentationOption;

        public string Description => Properties.Resources.DocumentationOption;

        public ICommand Command => ApplicationCommands.Help;
    }
}
