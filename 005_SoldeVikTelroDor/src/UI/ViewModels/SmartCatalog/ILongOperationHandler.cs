/*
 * Runs an operation asynchronously, and defines RequestPath, a delegate that takes a new-path view
 * model and returns a path string.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WinForms = System.Windows.Forms;
using Task = System.Threading.Tasks.Task;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public interface ILongOperationHandler
    {
        Task RunLongOperation(Operation operation);
    }

    public delegate string RequestPath(NewPathViewModel viewModel);
}
