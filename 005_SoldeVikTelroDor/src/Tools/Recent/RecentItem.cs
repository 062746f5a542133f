/*
 * Holds one recent entry: a name and a value that raise PropertyChanged only when they actually
 * change, plus a creation time stored in XML as text. Equality and hashing use only the name and
 * ignore case, so entries with the same name but different values count as one item.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Recent
{
	[Serializable]
	public class RecentItem : IEquatable<RecentItem>, INotifyPropertyChanged
	{
		/// <summary>
		/// The "u" pattern writes year through seconds with a trailing Z but no fractions, so a
		/// save and load drops sub-second precision.
		/// </summary>
		private const string TimeStampFormat = @"u";

		private string _name;
		private string _value;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Each new item, including one built by the XML reader, starts at the current local time,
		/// and a TimeStamp element read later overwrites it.
		/// </summary>
		public RecentItem() { this.Time = DateTime.Now; }

		[XmlAttribute(@"Name")]
		public string Name
		{
			get { return _name; }
			set
			{
				if (Equals(_name, value) == false) { _name = value; OnPropertyChanged(); }
			}
		}

		[XmlIgnore]
		public DateTime Time { get; private set; }

		[XmlElement(@"TimeStamp")]
		public string TimeStamp { get { DateTime tmp = this.Time;
				return tmp.ToString(TimeStampFormat, global::System.Globalization.CultureInfo.InvariantCulture);
				} set
			{
				// ParseExact throws FormatException for text that does not match the "u" pattern.
				this.Time = DateTime.ParseExact(value, TimeStampFormat, global::System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		[XmlElement(@"Value")]
		public string Value
		{
			get { return _value; }
			set
			{
				if (Equals(_value, value) == false) { _value = value; OnPropertyChanged(@"Value"); }
			}
		}

		public override bool Equals(object obj) { return Equals(obj as RecentItem); }

		public override int GetHashCode()
		{
			int hash = 899;

			string s = this.Name;

			if (s == null) { s = string.Empty; }
			// The name is upper-cased before hashing so that names differing only in case land in
			// the same hash, in line with the case-insensitive Equals.
			hash ^= s.ToUpperInvariant().GetHashCode();

			return hash;
		}

		public bool Equals(RecentItem other)
		{
			if (other == null) { return false; }
			if (ReferenceEquals(this, other)) { return true; }
			return string.Equals(this.Name, other.Name, StringComparison.CurrentCultureIgnoreCase);
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler == null) { return; }
			handler(this, new PropertyChangedEventArgs(propertyName));
		}

		public static class PropertyNames
		{
			public static readonly string Time;

			static PropertyNames()
			{
				// Reads the Time property's name once from the lambda, when PropertyNames is first
				// used.
				Time = ReflectionNameHelper.GetMemberNameWithArg<RecentItem, DateTime>(p => p.Time);
			}
		}
	}
}
