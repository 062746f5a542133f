// Stand-in for the GIS host's SDK: the attributes and shape of features loaded for editing, held and handed back.
using System;
using System.Collections.Generic;

namespace ArcGIS.Desktop.Editing.Attributes {
	public class Inspector {
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public Inspector() {
		}

		public object this[string name] {
			get => _values.TryGetValue(name, out var value) ? value : null;
			set => _values[name] = value;
		}

		public bool HasAttributes => _values.Count > 0;

		public ArcGIS.Core.Geometry.Geometry Shape { get; set; }
	}
}
