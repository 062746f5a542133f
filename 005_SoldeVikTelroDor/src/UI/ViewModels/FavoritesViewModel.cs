/*
 * Holds named, timestamped string values with a favorite flag, and keeps a list of them that holds
 * favorites only. DataSourceItem raises change notifications for Name, Value and IsFavorite,
 * round-trips through XML with its time carried as a "u"-formatted string, and counts two items as
 * equal when their Value strings match ignoring case. FavoritesViewModel relies on that equality:
 * Save drops unmarked items, Update merges another list in by Value, and Clear unmarks every item,
 * each ending with Sync.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    [NotInternalized]
    public class DataSourceItem : IEquatable<DataSourceItem>, INotifyPropertyChanged
    {
        /// <summary>
        /// The "u" pattern gives a sortable form ending in Z, and the TimeStamp setter accepts only
        /// that exact form; any other text makes ParseExact throw.
        /// </summary>
        private const string TimeStampFormat = "u";
        private string _name;
        private string _value;
        private bool _isFavorite;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataSourceItem()
        {
            // New items are stamped with the current UTC time; during deserialization the
            // TimeStamp setter later overwrites it.
            Time = DateTime.UtcNow;
            DataSourceDescriptor = new SoldeVik.TelroDor.Parameters.DataSourceDescriptor();
        }

        [System.Xml.Serialization.XmlElement("DataSourceDescriptor")]
        public SoldeVik.TelroDor.Parameters.DataSourceDescriptor DataSourceDescriptor { get; set; }

        [System.Xml.Serialization.XmlAttribute("Name")]
        public string Name
        {
            get => _name;
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Time is kept out of XML because TimeStamp carries it as invariant-culture text.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public DateTime Time { get; private set; }

        [System.Xml.Serialization.XmlElement("TimeStamp")]
        public string TimeStamp
        {
            get => Time.ToString(TimeStampFormat, System.Globalization.CultureInfo.InvariantCulture);
            set => Time = DateTime.ParseExact(value, TimeStampFormat, System.Globalization.CultureInfo.InvariantCulture);
        }

        [System.Xml.Serialization.XmlElement("Value")]
        public string Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;
                OnPropertyChanged();
            }
        }

        [System.Xml.Serialization.XmlElement("IsFavorite")]
        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                if (_isFavorite == value)
                {
                    return;
                }

                _isFavorite = value;
                OnPropertyChanged();
            }
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DataSourceItem);
        }

        public override int GetHashCode()
        {
            // XOR with the hash of the upper-cased Value means values that differ only in case,
            // such as "abc" and "ABC", hash alike, as the case-insensitive Equals needs; a null
            // Value hashes as an empty string.
            var hashCode = 899;
            var key = Value ?? string.Empty;
            hashCode ^= key.ToUpper().GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Only Value is compared, so Name, Time and IsFavorite play no part; two null Values count
        /// as equal.
        /// </summary>
        public bool Equals(DataSourceItem other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Compare(Value, other.Value, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local first means an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public static class PropertyNames
        {
            public static readonly string Time;
            public static readonly string IsFavorite;

            /// <summary>
            /// Names are resolved once, from lambdas selecting each member.
            /// </summary>
            static PropertyNames()
            {
                Time = ReflectionNameHelper.GetMemberNameWithArg<DataSourceItem, DateTime>(obj => obj.Time);

                IsFavorite = ReflectionNameHelper.GetMemberNameWithArg<DataSourceItem, bool>(obj => obj.IsFavorite);
            }
        }
    }

    public class FavoritesViewModel : ItemListControlViewModel
    {
        public FavoritesViewModel(ObservableCollection<DataSourceItem> items) : base(items)
        {
        }

        public override string ClearCommandCaption => UI.Properties.Resources.XtItemListControl_ClearFavorites;

        public override void Save()
        {
            // ToList fixes the set of unmarked items first, so the removals below don't change the
            // sequence being enumerated.
            var items = Items.Where(item => !item.IsFavorite).ToList();
            foreach (var item in items)
            {
                Items.Remove(item);
            }

            Sync();
        }

        public override void Update(ItemListControlViewModel other)
        {
            if (other == null)
            {
                return;
            }

            // Picks items the other list has unmarked whose Value matches a local favorite; for
            // example, unmarked "abc" there matches favorite "ABC" here.
            var removed = other.Items.Where(item => !item.IsFavorite)
                .Intersect(Items.Where(item => item.IsFavorite));

            foreach (var item in removed)
            {
                Items.Remove(item);
            }

            // Except yields other's favorites whose Value is not yet present here, with case
            // variants collapsed to one.
            var added = other.Items.Where(item => item.IsFavorite)
                .Except(Items);

            foreach (var item in added)
            {
                Items.Add(item);
            }

            Sync();
        }

        protected override void Clear()
        {
            // Items stay in the list; setting the flag only raises PropertyChanged for items that
            // were still marked.
            foreach (var item in Items)
            {
                item.IsFavorite = false;
            }

            Sync();
        }
    }
}
