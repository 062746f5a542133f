using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    /// <summary>
    /// The user's favourite portal items (the online maps pane's favourites), kept in an XML file of the user's application data.
    /// </summary>
    internal sealed class FavoriteContainer
    {
        private static readonly Lazy<FavoritesItems> Favorites = new Lazy<FavoritesItems>(() => FavoritesItems.LoadFromXml(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SoldeVik", "TelroDor", "ArcGISOnlineFavorites.xml")));

        public IList<FavoriteItem> Items => Favorites.Value.Items;

        public bool Contains(BaseArcGISOnlineItemViewModel item) => Find(item.GetUnuqueID()) != null;

        public void Add(FavoriteItem item) => Favorites.Value.Add(item);

        public void Remove(string id) => Favorites.Value.Remove(Find(id));

        /// <summary>The favourites whose extent meets the given one (all of them without one).</summary>
        public static IEnumerable<FavoriteItem> GetFavorites(IEnumerable<FavoriteItem> items, IEnvelope extent) =>
            items.Where(f => extent == null || (f.XMin <= extent.XMax && f.XMax >= extent.XMin && f.YMin <= extent.YMax && f.YMax >= extent.YMin));

        private FavoriteItem Find(string id) =>
            Items.FirstOrDefault(f => string.Equals(f.Guid, id, StringComparison.OrdinalIgnoreCase));
    }
}
