using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// The data sources an element of the data source manager had and was offered (its node); choosing one of them raises DataSourceSelected.
    /// </summary>
    public sealed class DSMChangesHistoryVM
    {
        public DSMChangesHistoryVM(DataSourceNode node)
        {
            Node = node;
        }

        public DataSourceNode Node { get; }

        public event EventHandler<DataSourcePath> DataSourceSelected;

        public void Select(DataSourcePath dataSource) => DataSourceSelected?.Invoke(this, dataSource);
    }
}
