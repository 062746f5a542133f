/*
 * Holds the state of one search for alternative data sources for a map member: the original
 * source, its name and path split into pieces, its drive, a case-insensitive set of folders
 * already visited and an observable collection of matches. AddFoundDataSource filters each
 * candidate before adding it, and AddFoundDataSources feeds a batch through it. Reset empties both
 * the folder set and the matches. Changes to the match collection go through the application's
 * dispatcher.
 */
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Tools.DataSourceManager.Model;
using SoldeVik.TelroDor.Tools.DataSourceManager.Search;

namespace SoldeVik.TelroDor.Tools.DataSourceManager
{
    public class DataSourceSearchTask
    {
        private bool _isActive;
        private readonly MapMember _mapMember;
        private readonly DSMDataSource _originalDataSource;
        private readonly string[] _originalPathPieces;
        private readonly string _originalDrive;
        private readonly string _originalDatasetPlainName;
        /// <summary>
        /// Folder paths compare case-insensitively, so "C:\Data" and "c:\data" count as one visited
        /// folder.
        /// </summary>
        private readonly HashSet<string> _searchedFolders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly ObservableCollection<DSMDataSource> _foundDataSources;
        private SearchParameter _searchParameter;

        public DataSourceSearchTask(MapMember mapMember, DSMDataSource dataSource, ObservableCollection<DSMDataSource> foundDataSources)
        {
            _mapMember = mapMember ?? throw new ArgumentNullException(nameof(mapMember));
            _originalDataSource = dataSource ?? throw new ArgumentNullException(nameof(dataSource));
            _foundDataSources = foundDataSources ?? throw new ArgumentNullException(nameof(foundDataSources));
            _originalDatasetPlainName = System.IO.Path.GetFileNameWithoutExtension(_originalDataSource.FullPath);
            // Splits on backslashes, drops the volume piece and reverses the rest, then puts the
            // plain name first. For example, "C:\data\gdb\roads" becomes ["roads", "roads", "gdb",
            // "data"].
            _originalPathPieces = _originalDataSource.FullPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(piece => piece.Last() != System.IO.Path.VolumeSeparatorChar).Reverse().Prepend(_originalDatasetPlainName).ToArray();
            // Takes the text before the first colon plus the colon, so "C:\data\x" gives "C:". A
            // path with no colon, such as "\\server\share\x", splits into one piece and gives an
            // empty drive.
            _originalDrive = _originalDataSource.FullPath.Split(new[] { System.IO.Path.VolumeSeparatorChar }, StringSplitOptions.RemoveEmptyEntries).Length > 1
                ? _originalDataSource.FullPath.Split(new[] { System.IO.Path.VolumeSeparatorChar }, StringSplitOptions.RemoveEmptyEntries)[0] + System.IO.Path.VolumeSeparatorChar
                : String.Empty;
        }
        public bool IsActive { get => _isActive; set => _isActive = value; }
        public MapMember MapMember => _mapMember;
        public DSMDataSource DataSource => _originalDataSource;
        public string[] PathPieces => _originalPathPieces;
        public string Drive => _originalDrive;
        public string DatasetPlainName => _originalDatasetPlainName;
        public HashSet<string> SearchedFolders => _searchedFolders;
        public ObservableCollection<DSMDataSource> FoundDataSources => _foundDataSources;
        public SearchParameter SearchParams { get => _searchParameter; set => _searchParameter = value; }
        public void Reset()
        {
            _searchedFolders.Clear();
            // Dispatcher.Invoke is synchronous, so the collection is already empty when Reset
            // returns.
            System.Windows.Application.Current.Dispatcher.Invoke(() => _foundDataSources.Clear());
        }
        public void AddFoundDataSource(DSMDataSource dataSource)
        {
            // Null candidates and candidates with an empty datastore path are ignored.
            if (string.IsNullOrEmpty(dataSource?.DatastorePath)) return;
            // check that the foundDataSource isn't the same one as origDataSource
            if (string.Equals(dataSource.FullPath, _originalDataSource.FullPath, StringComparison.InvariantCultureIgnoreCase)) return;
            // The lock makes the duplicate check and the add one step across callers. Invoke
            // finishes the add before the lock is released.
            lock (this)
            {
                // Duplicates are matched on full path, ignoring case.
                if (_foundDataSources.Any(a => string.Equals(a.FullPath, dataSource.FullPath, StringComparison.OrdinalIgnoreCase))) return;
                System.Windows.Application.Current.Dispatcher.Invoke(() => _foundDataSources.Add(dataSource));
            }
        }

        public void AddFoundDataSources(IReadOnlyList<DSMDataSource> dataSources)
        {
            // Distinct uses DSMDataSource equality, which compares full paths case-sensitively.
            // Each remaining item still passes the per-item filters.
            foreach (var dataSource in dataSources.Distinct())
                AddFoundDataSource(dataSource);
        }
    }
}
