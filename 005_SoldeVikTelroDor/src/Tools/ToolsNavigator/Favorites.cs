/*
 * Defines a favorite entry and a capped list of entries that is saved as XML. FavoriteItem raises
 * PropertyChanged only when a setter receives a different value, and it compares entries on all
 * four fields. FavoritesItems inserts new entries at the front, first dropping any entry with the
 * same ID and trimming when the cap is reached. LoadFromXml reads the file from the user's
 * application-data folder, or starts an empty list if there is no file, and sets XmlFile so that
 * SaveToXml knows where to write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;


namespace SoldeVik.TelroDor.Tools.ToolsNavigator
{
    [Serializable]
    public class FavoriteItem : IEquatable<FavoriteItem>, INotifyPropertyChanged
    {
        private int _index;
        private string _name;
        private string _id;
        private bool _group;

        public event PropertyChangedEventHandler PropertyChanged;

        public FavoriteItem() { }

        [XmlElement("Index")]
        public int Index
        {
            get => _index;
            set
            {
                if (_index == value) return;

                _index = value;
                OnPropertyChanged();
            }
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get => _name;
            set
            {
                if (_name == value) return;

                _name = value;
                OnPropertyChanged();
            }
        }

        [XmlElement("ID")]
        public string ID
        {
            get => _id;
            set
            {
                if (_id == value) return;

                _id = value;
                OnPropertyChanged();
            }
        }

        [XmlElement("Group")]
        public bool Group
        {
            get => _group;
            set
            {
                if (_group == value) return;
                
                _group = value;
                OnPropertyChanged();
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FavoriteItem);
        }

        public override int GetHashCode()
        {
            // Only ID feeds the hash, and a null ID hashes as the empty string, so items that
            // differ in Name, Index or Group share a hash code.
            return 899 ^ (ID ?? string.Empty).GetHashCode();
        }

        public bool Equals(FavoriteItem other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // ID and Name ignore case under the current culture, so "Abc" matches "ABC", but Index
            // and Group must be exactly equal.
            if (!string.Equals(this.ID, other.ID, StringComparison.CurrentCultureIgnoreCase))
                return false;

            if (!string.Equals(this.Name, other.Name, StringComparison.CurrentCultureIgnoreCase))
                return false;

            if (this.Index != other.Index)
                return false;

            return this.Group == other.Group;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local keeps a handler that is removed between the check
            // and the call from causing a null invocation.
            var handler = PropertyChanged;
            if (handler == null) return;

            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    [Serializable]
    [XmlRoot("Tools")]
    public class FavoritesItems
    {
        public FavoritesItems()
        {
            // Size is not serialized, so every list, including one that was loaded, starts with a
            // cap of 50.
            Size = 50;
            Version = "<version>";
            Items = new ObservableCollection<FavoriteItem>();
        }

        [XmlIgnore]
        public int Size { get; set; }

        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlArray("Items")]
        [XmlArrayItem("Item", Type = typeof(FavoriteItem))]
        public ObservableCollection<FavoriteItem> Items { get; set; }

        /// <summary>
        /// Not serialized: LoadFromXml sets it, and SaveToXml combines it with the folder path, so
        /// a list built with new cannot be saved until it is set.
        /// </summary>
        [XmlIgnore]
        public string XmlFile { get; set; }

        public void Add(FavoriteItem newItem, bool autoSave = true)
        {
            if (newItem == null) return;

            var items = this.Items;
            // An existing item with the same ID is removed first, so adding it again moves it to
            // the front instead of duplicating it.
            var dupItem = items.FirstOrDefault(it => string.Equals(it.ID, newItem.ID, StringComparison.CurrentCultureIgnoreCase));
            if (dupItem != null)
                items.Remove(dupItem);

            // When the list is at the cap, the entry at position Size - 1 is dropped. With Size 50
            // and 50 items, the 50th item goes and the new one becomes first, which keeps the
            // count at 50.
            if (items.Count >= this.Size && items.Count > 0)
                items.RemoveAt(this.Size - 1);

            items.Insert(0, newItem);
            if (autoSave)
                this.SaveToXml();
        }

        public void Remove(FavoriteItem item)
        {
            if (item == null) return;

            this.Items.Remove(item);
            this.SaveToXml();
        }

        public void Resize(int newSize)
        {
            // Only shrinking has an effect: a newSize at or above the count returns without
            // changing Size, and otherwise items are removed from position 0 onward.
            if (newSize >= this.Items.Count) return;

            while (this.Items.Count > newSize)
                this.Items.RemoveAt(0);

            Size = newSize;
            SaveToXml();
        }

        public void Clear()
        {
            // Only the in-memory collection is emptied, and the file is unchanged until the next
            // save.
            this.Items.Clear();
        }

        public bool IsEmpty => this.Items.Count == 0;

        private static string GetFolderPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Wallstreet.be", "AGS.Tools", "4.1");
        }

        public void SaveToXml()
        {
            Directory.CreateDirectory(GetFolderPath());
            using (var writer = new StreamWriter(Path.Combine(GetFolderPath(), this.XmlFile)))
            {
                new XmlSerializer(this.GetType()).Serialize(writer, this);
            }
        }

        public static FavoritesItems LoadFromXml(string filename)
        {
            FavoritesItems ret;
            // A missing file gives an empty list bound to the filename, so the first save creates
            // the file.
            if (!File.Exists(Path.Combine(GetFolderPath(), filename)))
                return new FavoritesItems { XmlFile = filename };
            using (var reader = new StreamReader(Path.Combine(GetFolderPath(), filename)))
            {
                ret = new XmlSerializer(typeof(FavoritesItems))
                    .Deserialize(reader) as FavoritesItems;
            }
            ret.XmlFile = filename;

            return ret;
        }
    }
}
