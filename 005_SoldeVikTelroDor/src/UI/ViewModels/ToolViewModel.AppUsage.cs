// Stand-in: the window's Report command sends the tool, its parameters and the user's message to the
// maker's server, which is not rebuilt here. The report is written to the log and sent nowhere.
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public abstract partial class ToolViewModel
    {
        private Task SendAppUsage(ToolParametersEventArgs e)
        {
            Log.Info("{0}: {1} ({2})", e.Tool?.DisplayName, e.Message, string.Join(", ", e.Parameters?.Select(p => p.Name) ?? Enumerable.Empty<string>()));
            return Task.CompletedTask;
        }
    }
}
