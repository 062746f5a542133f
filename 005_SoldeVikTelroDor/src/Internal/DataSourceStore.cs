/*
 * Gives process-wide, lazily created access to three data source item lists: recent items kept in
 * the local store directory, and favorites and history kept in the shared store directory. The
 * private constructor blocks instances, so callers use only the static properties.
 */
using System;
using System.IO;

#nullable enable

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DataSourceStore
    {
        #region Private fields

        internal const string FavoritesFileName = "Favorites.xml";
        internal const string HistoryFileName = "History.xml";
        internal const string RecentFileName = "Recent.xml";

        /// <summary>
        /// Each list is built on first property access from its configured directory plus a fixed
        /// file name, so the configuration must be ready by then; Lazy's default mode runs each
        /// factory only once, even across threads.
        /// </summary>
        private static readonly Lazy<UI.ViewModels.DataSourceItems> recent = new(() => new(Path.Combine(ArcGisProModule.CommandModel.Config.LocalStore, RecentFileName)));
        private static readonly Lazy<UI.ViewModels.DataSourceItems> favorites = new(() => new(Path.Combine(ArcGisProModule.CommandModel.Config.SharedStore, FavoritesFileName)));
        private static readonly Lazy<UI.ViewModels.DataSourceItems> history = new(() => new(Path.Combine(ArcGisProModule.CommandModel.Config.SharedStore, HistoryFileName)));

        #endregion Private fields

        #region Constructors

        private DataSourceStore()
        {
        }

        #endregion Constructors

        #region Public properties

        public static UI.ViewModels.DataSourceItems Recent => recent.Value;
        public static UI.ViewModels.DataSourceItems Favorites => favorites.Value;
        public static UI.ViewModels.DataSourceItems History => history.Value;
        #endregion Public properties
    }
}
