/*
 * Holds one shared favorites list, loaded lazily, and offers static add, remove, query and compare
 * operations on it. The first access reads Favorites.xml through FavoritesItems.LoadFromXml, and
 * every later call works on that same in-memory instance. The mutating members discard any
 * exception, so a failed load or save gives callers no signal.
 */
using System;
using System.Xml.Serialization;
using System.Linq;
using SoldeVik.TelroDor.Tools.ToolsNavigator;


namespace SoldeVik.TelroDor.Internal
{
    internal static class FavoritesStore
    {
        internal const string FileName = "Favorites.xml";
        /// <summary>
        /// If loading throws, Lazy caches the exception and every later access rethrows it.
        /// </summary>
        private static readonly Lazy<FavoritesItems> Favorites = new Lazy<FavoritesItems>(() => FavoritesItems.LoadFromXml(FileName));

        public static FavoriteItem[] GetOrderedItems()
        {
            return Favorites.Value.Items.OrderBy(a => a.Index).ToArray();
        }

        public static void AddItem(string name, string id)
        {
            try
            {
                var favs = Favorites.Value;
                var ft = new FavoriteItem();
                ft.Name = name;
                ft.ID = id;
                ft.Group = false;
                // The index is set to the current count (3 for a list of three), while Add still
                // inserts the item at position 0 of the collection.
                ft.Index = Favorites.Value.Items.Count;
                favs.Add(ft, true);
            }
            catch { }
        }

        public static void SaveItem(FavoriteItem t)
        {
            try
            {
                Favorites.Value.Add(t, true);
            }
            catch { }
        }

        public static void AddRange(FavoriteItem[] items)
        {
            try
            {
                foreach (var obs in items)
                {
                    // Passing false defers saving, so the file is written once after the loop
                    // rather than once per item.
                    Favorites.Value.Add(obs, false);
                }
                Favorites.Value.SaveToXml();
            }
            catch { }
        }

        /// <summary>
        /// Returns true only when delta has the same count and each of its elements equals the
        /// stored item of the same rank by Index, so delta must already be in Index order.
        /// </summary>
        public static bool MatchesItems(FavoriteItem[] delta)
        {
            var i = Favorites.Value.Items.Count;
            var otherItems = delta.Length;
            if (i != otherItems)
                return false;

            var items = Favorites.Value.Items.OrderBy(a => a.Index).ToArray();
            for (i = 0; i < delta.Length; i++)
            {
                if (!items[i].Equals(delta[i]))
                    return false;
            }
            return true;
        }

        public static void Remove(string id)
        {
            try
            {
                // Here the ID lookup ignores case ordinally, while FavoritesItems.Add matches IDs
                // with current-culture case folding.
                var fav = Favorites.Value.Items.FirstOrDefault(a => string.Equals(a.ID, id, StringComparison.OrdinalIgnoreCase));
                if (fav != null)
                {
                    Favorites.Value.Remove(fav);
                }
            }
            catch { }
        }

        public static void Clear()
        {
            try
            {
                Favorites.Value.Clear();
            }
            catch { }
        }

        public static bool IsFavorite(string id)
        {
            return Favorites.Value.Items.Any(a => string.Equals(a.ID, id, StringComparison.OrdinalIgnoreCase));
        }
    }
}
