// Stand-in for the GIS host's SDK: the attributes and shape of a feature loaded for editing (or values set by name), held and
// handed back; enumerates its attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace ArcGIS.Desktop.Editing.Attributes {
	public class Inspector : IEnumerable<Attribute> {
		private readonly List<Attribute> _attributes = new List<Attribute>();
		private int? _subtype;

		public Inspector() {
		}

		// A name the inspector doesn't hold yet becomes a text attribute.
		public object this[string name] {
			get => Find(name)?.CurrentValue;
			set {
				var attribute = Find(name);
				if (attribute == null) _attributes.Add(attribute = new Attribute(new Field(name, FieldType.String), null));
				attribute.SetValue(value);
			}
		}

		private Attribute Find(string name) => _attributes.FirstOrDefault(attribute => string.Equals(attribute.FieldName, name, StringComparison.OrdinalIgnoreCase));

		public bool HasAttributes => _attributes.Count > 0;

		public bool IsDirty => _attributes.Any(attribute => attribute.IsDirty);

		public ArcGIS.Core.Geometry.Geometry Shape { get; set; }

		// The row of the layer's or table's table with that object id: its fields and values (none where there is no such row).
		public void Load(MapMember member, long oid) {
			MapMember = member;
			ObjectID = oid;
			_attributes.Clear();
			Shape = null;
			var cursor = (member as IDisplayTable)?.GetTable()?.Search(new QueryFilter { ObjectIDs = new[] { oid } });
			if (cursor == null || !cursor.MoveNext()) return;
			var row = cursor.Current;
			var fields = row.GetFields();
			for (int i = 0; i < fields.Count; i++) {
				_attributes.Add(new Attribute(fields[i], row[i]));
				if (fields[i].FieldType == FieldType.Geometry) Shape = row[i] as ArcGIS.Core.Geometry.Geometry;
			}
		}

		// The member and object id loaded last (EditOperation.Modify writes to that row).
		public MapMember MapMember { get; private set; }

		public long ObjectID { get; private set; } = -1;

		// Drops the unsaved edits: every attribute back to the value it was loaded with.
		public void Cancel() {
			foreach (var attribute in _attributes) attribute.Reset();
		}

		// The subtype asked for is held (the stand-in's tables have no subtype field to set).
		public void ChangeSubtype(int subtype, bool propagate) => _subtype = subtype;

		public IEnumerator<Attribute> GetEnumerator() => _attributes.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
