/*
 * Declares a table-like dataset item and a parameter that holds an ordered list of data sources.
 * Sources can be added or replaced from a layer, a file or a path. The list is indexable, and the
 * add methods take an optional position that defaults to -1.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    public interface IDatasetItem
    {
        string ItemPath { get; set; }

        string ItemAlias { get; set; }

        string DatasetName { get; }

        object DataElement { get; }

        IRecordProperties DatasetInfo { get; }

        IValueAsync<bool> HasGeometry { get; }

        IValueAsync<long> RowCount { get; }

        IValueAsync<long> FeatureCount { get; }

        string ItemId { get; }
    }

    public interface IDataSourceCollection2 : IParameter, IParameterEvents, IDisposable
    {
        IDataSource Selected { get; }

        IReadOnlyList<IDataSource> Sources { get; }

        Task<IDataSource> AddLayerAsync(ILayer layer, int index = -1);

        Task<IDataSource> AddFileAsync(string path, int index = -1);

        Task<IDataSource> OpenSourceAsync(string path, int index = -1);

        /// <summary>
        /// The replace methods take the index first and require it, whereas the add methods take it
        /// last with a default.
        /// </summary>
        Task<IDataSource> ReplaceLayerAsync(int index, ILayer layer);

        Task<IDataSource> ReplaceFileAsync(int index, string path);

        Task<IDataSource> ReplaceSourceAsync(int index, string path);

        bool ContainsIndex(int index);

        void Clear();

        bool UseSelection { get; set; }

        bool UseProjectDefault { get; set; }

        IValueAsync<bool> HasSelection { get; }

        DatasetOptions SelectionState { get; }

        bool CanAcceptDataSource(DataSourceDescriptor descriptor);

        bool IsLoaded { get; set; }

        bool IsEmpty { get; }
    }
}
