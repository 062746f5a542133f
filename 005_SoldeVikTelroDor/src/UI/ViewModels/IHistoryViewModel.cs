/*
 * Declares a single asynchronous operation that saves to history.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IHistoryViewModel
    {
        Task SaveToHistory();
    }
}
