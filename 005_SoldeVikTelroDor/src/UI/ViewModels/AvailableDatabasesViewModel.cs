/*
 * Holds two lists of database paths for a view: the databases of the current project and a history
 * of recently used ones, each exposed through its default WPF collection view. The Show flags and
 * IsEmpty are derived from the counts of these lists. AddToHistory updates the history in memory,
 * refreshes its view, raises change notifications and then saves the list to the registry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Xml.XPath;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Controls;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class AvailableDatabasesViewModel : BaseViewModel
    {
        internal const string DomainManagerName = "DomainManager";
        internal const string FileRegistryValuePrefix = "RecentFiles";

        private readonly ObservableCollection<string> _databasesFromCurrentProject;
        private readonly LinkedList<string> _recentDatabases;

        public ICollectionView DatabasesFromCurrentProject { get; }

        public ICollectionView RecentDatabases { get; }

        public bool ShowCurrentDatabases => (_databasesFromCurrentProject?.Count ?? 0) > 0;

        public bool ShowRecentDatabases => (_recentDatabases?.Count ?? 0) > 0;

        public bool IsEmpty => !ShowCurrentDatabases && !ShowRecentDatabases;

        public AvailableDatabasesViewModel(
            IEnumerable<string> currentDatabases,
            IEnumerable<string> recentDatabases)
        {
            _databasesFromCurrentProject = new ObservableCollection<string>(currentDatabases);
            _recentDatabases = new LinkedList<string>(recentDatabases);
            // LinkedList raises no change events, so AddToHistory must call Refresh on this view
            // itself after each edit.
            RecentDatabases = CollectionViewSource.GetDefaultView(_recentDatabases);
            DatabasesFromCurrentProject = CollectionViewSource.GetDefaultView(_databasesFromCurrentProject);
        }

        public void AddToHistory(string databasePath)
        {
            if (string.IsNullOrEmpty(databasePath))
            {
                return;
            }

            // Removing the path first moves a repeated path to the front instead of duplicating
            // it: history [A, B, C] plus B gives [B, A, C].
            _recentDatabases.Remove(databasePath);
            _recentDatabases.AddFirst(databasePath);

            // Caps the history at nine entries; adding a tenth drops the oldest entry, which sits
            // at the tail.
            while (_recentDatabases.Count > 9)
            {
                _recentDatabases.RemoveLast();
            }

            RecentDatabases.Refresh();

            OnPropertyChanged(nameof(RecentDatabases));
            OnPropertyChanged(nameof(ShowRecentDatabases));
            OnPropertyChanged(nameof(IsEmpty));

            // The key is the general path and DomainManager joined by a backslash; the stored list
            // keeps the in-memory order, newest first.
            RegistryHelper.WriteStringList(
                string.Join("\\", new[] { ToolCustomizer.GeneralRegistryPath, DomainManagerName }),
                FileRegistryValuePrefix,
                _recentDatabases);
        }
    }
}
