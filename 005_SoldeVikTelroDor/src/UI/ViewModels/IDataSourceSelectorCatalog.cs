/*
 * Describes how a data source picker behaves: file mode, open mode, filters, multiselect, and an
 * asynchronous setter that receives the chosen paths.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IDataSourceSelectorCatalog
    {
        bool IsFile { get; }

        bool IsOpenMode { get; }

        string Filter { get; }

        DatasetOptions DataSourceFilter { get; }

        string SystemFileDialogFilter { get; }

        bool Multiselect { get; }

        Task SetSelectedDataSourcesAsync(IEnumerable<string> pathes);
    }
}
