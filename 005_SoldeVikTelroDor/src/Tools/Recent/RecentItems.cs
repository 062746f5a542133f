/*
 * Stores the recent list, newest first, as the root of an XML file under the user's application
 * data folder. Add removes any entry with the same name (ignoring case), drops the last entry when
 * the list is full, inserts the new entry at the front and rewrites the whole file. LoadFromXml
 * returns an empty list when no file exists.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor.Tools.Recent
{
	[Serializable]
	[XmlRoot(@"Tools")]
	public class RecentItems
	{
		private const string FileName = @"Recent.xml";

		/// <summary>
		/// Size is not serialized, so a loaded list also gets 25 from this constructor.
		/// </summary>
		public RecentItems() { this.Size = 25; this.Version = @"1.0"; this.Items = new ObservableCollection<RecentItem>();
			}

		[XmlIgnore]
		public int Size { get; set; }

		[XmlAttribute(@"Version")]
		public string Version { get; set; }

		[XmlElement(@"Item")]
		public ObservableCollection<RecentItem> Items { get; set; }

		public void Add(RecentItem newItem)
		{
			if (newItem == null) { return; }

			var items = this.Items;
			var existingItem = items.FirstOrDefault(it => string.Equals(it.Name, newItem.Name, StringComparison.CurrentCultureIgnoreCase));

			if (existingItem != null) { items.Remove(existingItem); }

			// With Size 25 and 25 items, index 24 is removed, so the list is back at 25 after the
			// insert.
			if (items.Count >= this.Size)
				if (items.Count > 0) { items.RemoveAt(this.Size - 1); }

			items.Insert(0, newItem);

			this.SaveToXml();
		}

		private static string GetFolderPath() { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
				@"Esri",
				@"ArcGISPro",
				@"TelroDor");
		}

		public void SaveToXml()
		{
			var xs = new XmlSerializer(typeof(RecentItems));

			System.IO.Directory.CreateDirectory(GetFolderPath());

			// FileMode.Create truncates an existing file, so no old content is left after a
			// shorter list is written.
			using (var fs = new System.IO.FileStream(System.IO.Path.Combine(GetFolderPath(), FileName),
				                                     System.IO.FileMode.Create))
			{
				xs.Serialize(fs, this);
			}
		}

		public static RecentItems LoadFromXml()
		{
			var xs = new XmlSerializer(typeof(RecentItems));

			string path = System.IO.Path.Combine(GetFolderPath(), FileName);
			if (!System.IO.File.Exists(path)) { return new RecentItems(); }

			using (var fs = new System.IO.FileStream(path, System.IO.FileMode.Open)) { return (RecentItems)xs.Deserialize(fs); }
		}
	}
}
