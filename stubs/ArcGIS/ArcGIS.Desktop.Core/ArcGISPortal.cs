// Stand-in for the GIS host's SDK: a portal the host is connected to: its address, its information and the items put in it (held;
// no network). No sign-in service stands behind it: it is never signed on and signing in fails.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Portal;

namespace ArcGIS.Desktop.Core {
	public class ArcGISPortal {
		private readonly List<PortalItem> _items = new List<PortalItem>();

		internal ArcGISPortal(Uri portalUri) => PortalUri = portalUri;

		public Uri PortalUri { get; }

		public PortalInfo PortalInfo { get; } = new PortalInfo();

		public bool IsSignedOn() => false;

		public SignInResult SignIn() => new SignInResult { success = false, message = "No sign-in service stands behind the portal stand-in." };

		public string GetSignOnUsername() => null;

		public Task<PortalInfo> GetPortalInfoAsync() => Task.FromResult(PortalInfo);

		// The host's part: an item of the portal's content.
		public void AddItem(PortalItem item) => _items.Add(item);

		// The items whose title, name, summary, description or a tag holds the query text (all for an empty query), whose extent meets
		// the one given (when both are known), in the order held, from the 1-based start index, at most the limit.
		public Task<PortalQueryResultSet<PortalItem>> SearchForContentAsync(PortalQueryParameters queryParameters) {
			var query = queryParameters.Query ?? string.Empty;
			bool Holds(string text) => text != null && text.Contains(query, StringComparison.OrdinalIgnoreCase);
			var found = _items.Where(item => query.Length == 0 || Holds(item.Title) || Holds(item.Name) || Holds(item.Summary) || Holds(item.Description)
					|| (item.Tags ?? Enumerable.Empty<string>()).Any(Holds))
				.Where(item => queryParameters.Extent == null || item.Extent == null || Meets(item.Extent, queryParameters.Extent))
				.Skip(Math.Max(queryParameters.StartIndex, 1) - 1);
			if (queryParameters.Limit > 0) found = found.Take(queryParameters.Limit);
			return Task.FromResult(new PortalQueryResultSet<PortalItem>(found.ToList()));
		}

		private static bool Meets(Envelope a, Envelope b) => a.XMin <= b.XMax && b.XMin <= a.XMax && a.YMin <= b.YMax && b.YMin <= a.YMax;
	}
}
