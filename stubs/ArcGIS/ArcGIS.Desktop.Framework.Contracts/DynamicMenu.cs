// Stand-in for the GIS host's SDK: the base class of a menu whose items the add-in adds when it pops up (the items of the last popup cleared first);
// the host's click of an item invokes the delegate it was added with (with its arguments), else OnClick with the index clicked.
using System;
using System.Collections.Generic;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class DynamicMenu : PlugIn {
		private readonly List<(string Header, Delegate Handler, object[] Args)> _items = new List<(string, Delegate, object[])>();

		public void Add(string header, string imagePath, string caption, string tooltip, string disabledTooltip, bool isChecked, bool isEnabled, bool isBeginGroup, Delegate handler, params object[] args) => _items.Add((header, handler, args));

		public void AddSeparator() => _items.Add((null, null, null));

		protected virtual void OnPopup() {
		}

		protected virtual void OnClick(int index) {
		}

		internal void Popup() {
			_items.Clear();
			OnPopup();
		}

		internal void Click(int index) {
			if(index >= 0 && index < _items.Count && _items[index].Handler is Delegate handler)
				handler.DynamicInvoke(_items[index].Args ?? new object[] { null });
			else
				OnClick(index);
		}
	}
}
