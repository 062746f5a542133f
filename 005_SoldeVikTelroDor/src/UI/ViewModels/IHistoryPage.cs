/*
 * Declares one asynchronous operation, SaveToHistory, for pages that implement it.
 */
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IHistoryPage
    {
        Task SaveToHistory();
    }
}
