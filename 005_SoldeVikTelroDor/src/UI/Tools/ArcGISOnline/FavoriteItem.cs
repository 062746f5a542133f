/*
 * Holds one favorite entry in a shape XmlSerializer can write, with most scalar fields as
 * attributes and Guid, Group and Index as elements. Guid, Name, Group and Index are the only
 * properties that raise PropertyChanged, and they do so only when the value actually differs.
 * Equality identifies an entry by Guid and PortalUrl, both compared case-insensitively in the
 * current culture, plus PortalItemType and Group. Two entries with the same Guid but a different
 * portal, type or group therefore count as distinct.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    public class FavoriteItem : IEquatable<FavoriteItem>, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty string rather than null, so a freshly constructed item already has a
        /// portal value to compare and serialize.
        /// </summary>
        [XmlAttribute("Portal")]
        public string PortalUrl { get; set; }= "";

        private string _guid;
        [XmlElement("Guid")]
        public string Guid
        {
            get => _guid;
            set
            {
                if (_guid != value)
                {
                    _guid = value;
                    OnPropertyChanged(nameof(Guid));
                }
            }
        }

        [XmlAttribute("Caption")]
        public string Caption { get; set; }

        [XmlAttribute("ThumbnailPath")]
        public string ThumbnailPath { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Summary")]
        public string Summary { get; set; }

        [XmlAttribute("Tags")]
        public string[]  Tags { get; set; }

        [XmlAttribute("PortalItemType")]
        public int PortalItemType { get; set; }

        [XmlAttribute("XMin")]
        public double XMin { get; set; }

        [XmlAttribute("XMax")]
        public double XMax { get; set; }

        [XmlAttribute("YMin")]
        public double YMin { get; set; }

        [XmlAttribute("YMax")]
        public double YMax { get; set; }

        private string _name;
        [XmlAttribute("Name")]
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        private bool _group;
        [XmlElement("Group")]
        public bool Group
        {
            get 
            { 
                return _group; 
            }
            set 
            { 
                if (_group != value)
                {
                    _group = value;
                    OnPropertyChanged(nameof(Group));
                }
            }
        }

        private int _index;
        [XmlElement("Index")]
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                if (_index != value)
                {
                    _index = value;
                    OnPropertyChanged(nameof(Index));
                }
            }
        }

        /// <summary>
        /// An object that is not a FavoriteItem becomes null through the as cast and therefore
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as FavoriteItem);
        }

        /// <summary>
        /// Only the lower-cased Guid is hashed, which is a subset of what Equals compares, so equal
        /// items share a hash. Items that differ only by portal, type or group land in the same
        /// bucket and are separated by Equals, and a null Guid hashes as an empty string.
        /// </summary>
        public override int GetHashCode()
        {
            return 899 ^ (Guid ?? string.Empty).ToLower().GetHashCode();
        }

        public bool Equals(FavoriteItem other)
        {
            if (other == null)
                return false;
            if (object.ReferenceEquals(this, other))
                return true;
            // For example, Guids "A1" and "a1" on the same portal and type pass these tests, and
            // the result is then decided by Group alone.
            if (String.Compare(Guid, other.Guid, StringComparison.CurrentCultureIgnoreCase) == 0
                && String.Compare(PortalUrl, other.PortalUrl, StringComparison.CurrentCultureIgnoreCase) == 0
                && PortalItemType == other.PortalItemType)
                return Group == other.Group;
            return false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the name when no argument is given, although every setter here
        /// passes nameof explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
