/*
 * Stateless option whose command is WPF's built-in ApplicationCommands.Help routed command.
 * Whatever command binding handles Help does the work. Name and Description both read the same
 * text.
 */
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.Service.Customize;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.UI.Common.Options
{
    internal sealed class HelpOption : IOption
    {
        public string Name
        {
            get { return SoldeVik.TelroDor.Internal.HelpOptionText.GetText(); }
        }

        public string Description
        {
            get { return SoldeVik.TelroDor.Internal.HelpOptionText.GetText(); }
        }

        public System.Windows.Input.ICommand Command
        {
            get { return ApplicationCommands.Help; }
        }
    }
}
