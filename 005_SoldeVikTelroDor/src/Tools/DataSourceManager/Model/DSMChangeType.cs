/*
 * Names three sources of a change: search, manual entry and history list.
 */
namespace SoldeVik.TelroDor.Tools.DataSourceManager.Model
{
    public enum DSMChangeType
    {
      Search,
      Manual,
      HistoryList
    }
}
