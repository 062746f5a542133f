// Stand-in for the GIS host's SDK: the base class of a contents view of a map: charms, filter and flag of its map members; the host calls its members.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Internal.Mapping.TOC {
	public abstract class TOCView {
		private static readonly HashSet<TOCView> _subscribed = new HashSet<TOCView>();

		protected TOCView(Map map) {
			Map = map;
		}

		public Map Map { get; }

		public event EventHandler CharmsChanged;

		public virtual string Name => GetType().Name;

		public virtual MapMemberEventHint MapMemberFlag => MapMemberEventHint.None;

		protected virtual string FlagPropertyName => null;

		public virtual string MapMemberFlagTooltip => null;

		public virtual string FilterOnButton => null;

		public virtual string FilterOffButton => null;

		public virtual bool ShowStandaloneTablesCategory => true;

		public virtual void QueryCharms(MapMember mapMember, ref string tooltip, ref ImageSource charm, ref string charmString, ref string charmTooltip, ref string charmHelpTopic) {
		}

		public virtual bool MatchesFilter(Layer layer, string filter, bool matchesSearchText) => matchesSearchText;

		public virtual Task LoadMapMemberChildren(TOCMapMemberViewModel memberNode) => Task.CompletedTask;

		protected virtual string QueryNameForFlagChangeOperation(MapMember[] mapMembers, bool newValue) => null;

		public virtual bool MapMemberFlagIsVisible(MapMember mapMember) => false;

		public virtual void RefreshExpander(TOCMapMemberViewModel memberNode) {
		}

		protected virtual void RaiseCharmsStaleEvent() {
		}

		protected static void RaiseCharmsChanged(TOCView view) => view.CharmsChanged?.Invoke(view, EventArgs.Empty);

		protected static void SubscribeEvents(TOCView view) => _subscribed.Add(view);

		protected static void UnsubscribeEvents(TOCView view) => _subscribed.Remove(view);

		public virtual void Activate() {
		}

		public virtual void Deactivate() {
		}
	}
}
