using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// DSM Change to Change a Datasource.
    /// </summary>
    /// <seealso cref="IDSMChange" />
    public sealed class DSMDataSourceChange : IDSMChange
    {
        /// <summary>
        /// Gets the change datasource by.
        /// </summary>
        public SearchMode? ChangeDatasourceBy { get; }

        /// <summary>
        /// Gets the new data source.
        /// </summary>
        public DataSourcePath NewDataSource { get; }

        /// <summary>
        /// Gets the old data source.
        /// </summary>
        public DataSourcePath OldDataSource { get; }

        public DSMDataSourceChange(DataSourcePath oldDataSource,
            DataSourcePath newDataSource,
            SearchMode? changeDatasourceBy)
        {
            OldDataSource = oldDataSource;
            ChangeDatasourceBy = changeDatasourceBy;
            NewDataSource = newDataSource;
        }

        public override string ToString()
        {
            return $"Datasource Change: {OldDataSource?.FullPath ?? string.Empty} -> {NewDataSource?.FullPath ?? string.Empty}";
        }
    }
}
