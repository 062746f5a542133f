// Stand-in for the GIS host's SDK: a field of the features an inspector holds: the field's name, alias, type, length, flags,
// precision and domain, and its value (the one loaded, the one set since); the stand-in's fields have no subtypes.
using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace ArcGIS.Desktop.Editing.Attributes {
	public class Attribute {
		private readonly Field _field;
		private readonly object _originalValue;

		internal Attribute(Field field, object value) {
			_field = field;
			_originalValue = value;
			CurrentValue = value;
		}

		public string FieldName => _field.Name;

		public string FieldAlias => _field.AliasName;

		public FieldType FieldType => _field.FieldType;

		public int Length => _field.Length;

		public int Precision => _field.Precision;

		public bool IsEditable => _field.IsEditable;

		public bool IsNullable => _field.IsNullable;

		public Domain Domain => _field.GetDomain();

		public bool HasDomain => Domain != null;

		public bool IsSubtype => false;

		public IReadOnlyList<Subtype> Subtypes { get; } = new List<Subtype>();

		public bool IsVisible => true;

		public object CurrentValue { get; private set; }

		public bool IsDirty => !Equals(CurrentValue, _originalValue);

		// A field that isn't editable keeps its value.
		public bool SetValue(object value) {
			if (!IsEditable) return false;
			CurrentValue = value;
			return true;
		}

		public void Reset() => CurrentValue = _originalValue;

		public Field GetField() => _field;
	}
}
