/*
 * Keeps a most-recent-first list of favorite items, capped at Size entries, and persists it as XML
 * to the path in XmlFile. LoadFromXml builds an instance from that file, or an empty one when the
 * file is absent, and records the path so later Add, Remove and Resize calls can save back to it.
 * Size and XmlFile are excluded from the XML, so only Version and Items round-trip.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    [XmlRoot("Tools")]
    public class FavoritesItems
    {
        public FavoritesItems()
        {
            Items = new ObservableCollection<FavoriteItem>();
            Version = "1.0";
            Size = 50;
        }

        [XmlIgnore]
        public string XmlFile { get; set; }

        [XmlIgnore]
        public int Size { get; set; }

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlArray("Items")]
        [XmlArrayItem("Item", Type = typeof(FavoriteItem))]
        public ObservableCollection<FavoriteItem> Items { get; set; }

        public void Add(FavoriteItem newItem, bool autoSave = true)
        {
            if (newItem == null) return;

            // Duplicates are matched by Guid, ignoring case, and moved to the front rather than
            // added twice.
            var item = Items.FirstOrDefault(it => string.Compare(it.Guid, newItem.Guid, StringComparison.CurrentCultureIgnoreCase) == 0);
            if (item != null)
            {
                Items.Remove(item);
            }

            // With Size 50 and 50 items, index 49 (the oldest) is dropped before the insert, so
            // the count stays at 50.
            if (Items.Count >= Size && Items.Count > 0)
            {
                Items.RemoveAt(Size - 1);
            }

            Items.Insert(0, newItem);

            if (autoSave)
            {
                SaveToXml();
            }
        }

        public void Remove(FavoriteItem item)
        {
            if (item == null) return;

            Items.Remove(item);

            SaveToXml();
        }

        public void Resize(int newSize)
        {
            if (newSize < Items.Count)
            {
                // Trims from index 0, where Add inserts, and only when shrinking below the current
                // count; otherwise Size stays unchanged.
                while (Items.Count > newSize)
                {
                    Items.RemoveAt(0);
                }

                Size = newSize;

                SaveToXml();
            }
        }

        public void Clear()
        {
            // Unlike Remove, this does not save to XML.
            Items.Clear();
        }

        public bool IsEmpty
        {
            get
            {
                return Items.Count == 0;
            }
        }

        public void SaveToXml()
        {
            var dataSerializer = new Factories.DataSerializer(new Factories.DataSerializerFormatter(), XmlFile);

            dataSerializer.SerializeToXML(this);
        }

        public static FavoritesItems LoadFromXml(string filename)
        {
            if (!System.IO.File.Exists(filename))
                return new FavoritesItems { XmlFile = filename };
            FavoritesItems items = new Factories.DataSerializer(new Factories.DataSerializerFormatter(), filename).
                DeserializeFromXML<FavoritesItems>();
            // Set after deserialization because the path is not stored in the XML.
            items.XmlFile = filename;

            return items;
        }
    }
}
