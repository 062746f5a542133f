/*
 * Keeps one lazily created store of recent tool entries, loaded from the XML file on first access.
 * AddRecent builds an entry from a name and value and hands it to the collection, which reorders,
 * trims and saves it. It then raises RecentChanged, and any exception is logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SoldeVik.TelroDor.Tools.Recent;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class RecentStore
	{
		private static RecentStore instance;

		public static RecentStore Instance { get { RecentStore tmp = RecentStore.instance;
				return tmp ?? (RecentStore.instance = new RecentStore()); } }

		private readonly RecentItems recentItem;

		public RecentStore() { this.recentItem = RecentItems.LoadFromXml(); }

		public event EventHandler<EventArgs> RecentChanged;

		public void AddRecent(string name, string value)
		{
			try {
				var recentItems = this.recentItem;
				var newRecentItem = new RecentItem();

				newRecentItem.Name = name;
				newRecentItem.Value = value;

				recentItems.Add(newRecentItem);

				var handler = RecentChanged;

				if (handler == null) { return; }
				handler(this, EventArgs.Empty);
			} catch (Exception e) { SingletonHolder0384.LogError(e, @"RecentItemsManager.AddRecent"); }
		}

		/// <summary>
		/// ToArray copies the names, so callers get a snapshot that later additions do not change.
		/// </summary>
		public IEnumerable<string> ItemNames => this.recentItem.Items.Select(a => a.Name).ToArray();
	}
}
