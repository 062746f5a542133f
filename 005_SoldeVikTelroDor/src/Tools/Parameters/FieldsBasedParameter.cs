/*
 * Holds the list of fields a tool parameter offers, screened by type filters and custom
 * predicates. Type filters are kept twice, as a bit mask built through GetFieldTypeFlag and as a
 * set of FieldType values, and AddFilter and RemoveFilter for a type update both together.
 * Assigning Fields runs each incoming field through IsAccepted and Filter, then raises
 * PropertyChanged and OnFieldsChanged only when the accepted list differs from the stored one.
 * Filters apply at assignment time, so changing them later does not re-screen the stored fields;
 * reassign Fields for that.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
	public abstract class FieldsBasedParameter : ToolParameter2, IFieldsBasedParameter
	{
		// -------------------------------------------------------------------------

		// Filter
		FieldTypeFlags _filter;
		/// <summary>
		/// The mask in _filter and this set are kept in step; None and an empty set both mean no
		/// type restriction.
		/// </summary>
		HashSet<FieldType> _types = new HashSet<FieldType>();

		/// <summary>
		/// Accepted fields from the last Fields assignment; null until assigned, or after null is
		/// assigned.
		/// </summary>
		List<IField> _fields;

		// -------------------------------------------------------------------------

		public IEnumerable<FieldType> FieldTypes => _types;

		List<Predicate<IField>> _filters = new List<Predicate<IField>>();

		// -------------------------------------------------------------------------

		public FieldsBasedParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required, ParameterDirection paramDirection = ParameterDirection.Input)
			: base(toolName, paramName, paramType, paramDirection)
		{ }

		//--------------------------------------------------------------------------

		public void AddFilter(FieldType type)
		{
			// OR-ing sets the type's bit, so adding a type twice leaves both mask and set
			// unchanged; an unmapped type throws before the set is touched.
			this._filter |= FieldsBasedParameter.GetFieldTypeFlag(type);
			this._types.Add(type);
		}

		// -------------------------------------------------------------------------

		public void AddFilters(IEnumerable<FieldType> types)
		{
			foreach (var type in types)
			{
				this.AddFilter(type);
			}
		}

		// -------------------------------------------------------------------------

		public void AddFilter(Predicate<IField> filter)
		{
			// Duplicates are allowed; RemoveFilter takes out one matching occurrence per call, so
			// pass the same delegate to remove it.
			_filters.Add(filter);
		}

		// -------------------------------------------------------------------------

		public void RemoveFilter(FieldType type)
		{
			this._filter &= ~FieldsBasedParameter.GetFieldTypeFlag(type);
			// The hook runs only when the type was actually in the set, so removing an absent type
			// stays silent.
			if (this._types.Remove(type))
				this.OnTypeFilterRemoved(type);
		}

		// -------------------------------------------------------------------------

		public void RemoveFilters(IEnumerable<FieldType> types)
		{
			foreach (var type in types)
			{
				this.RemoveFilter(type);
			}
		}

		// -------------------------------------------------------------------------

		public void RemoveFilter(Predicate<IField> filter)
		{
			this._filters.Remove(filter);
		}

		// -------------------------------------------------------------------------

		public bool Filter(IField field)
		{
			// A field passes only when all three checks hold, and each check passes when its
			// filter is empty. Example: after AddFilter(Integer) and AddFilter(String) the mask is
			// 2|16 = 18, so a Double field (flag 8) fails. With no type filters the mask is None,
			// so short-circuiting skips GetFieldTypeFlag and unmapped types do not throw.
			bool byFilter = this._filter == FieldTypeFlags.None || this._filter.HasFlag(FieldsBasedParameter.GetFieldTypeFlag(field.FieldType));
			bool byType = this._types == null || !this._types.Any() || this._types.Contains(field.FieldType);
			bool byCustomFilter = this._filters == null || !this._filters.Any() || this._filters.All(_ => _(field));

			return byFilter && byType && byCustomFilter;
		}

		// -------------------------------------------------------------------------

		public IEnumerable<IField> Fields
		{
			get => _fields;
			set
			{
				// Null entries are dropped before Filter runs, and ToList fixes the result so the
				// stored list does not change with later filters.
				var newFields = value?.Where(this.IsAccepted).ToList();

				var oldFields = _fields;

				// Every non-null assignment builds a fresh list, so the reference test alone would
				// always differ; SequenceEqual makes reassigning equal fields raise no events, and
				// null to null is skipped too.
				if (oldFields != newFields &&
					(newFields == null || oldFields == null || !newFields.SequenceEqual(oldFields)))
				{
					_fields = newFields;
					this.OnPropertyChanged(nameof(this.Fields));
					this.OnFieldsChanged();
				}
			}
		}

		// -------------------------------------------------------------------------

		protected virtual void OnTypeFilterAdded(FieldType type) { }

		// -------------------------------------------------------------------------

		protected virtual void OnTypeFilterRemoved(FieldType type) { }

		// -------------------------------------------------------------------------

		protected virtual void OnFieldsChanged() { }

		// -------------------------------------------------------------------------

		[Flags]
		internal enum FieldTypeFlags
		{
			None = 0,
			SmallInteger = 1 << 0,
			Integer = 1 << 1,
			Single = 1 << 2,
			Double = 1 << 3,
			String = 1 << 4,
			Date = 1 << 5,
			OID = 1 << 6,
			Geometry = 1 << 7,
			Blob = 1 << 8,
			Raster = 1 << 9,
			GUID = 1 << 10,
			GlobalID = 1 << 11,
			XML = 1 << 12,
		}

		// -------------------------------------------------------------------------

		static FieldTypeFlags GetFieldTypeFlag(FieldType type)
		{
			switch (type)
			{
				#region Cases

				case FieldType.Blob:
					return FieldTypeFlags.Blob;
				case FieldType.Date:
					return FieldTypeFlags.Date;
				case FieldType.Double:
					return FieldTypeFlags.Double;
				case FieldType.GlobalID:
					return FieldTypeFlags.GlobalID;
				case FieldType.GUID:
					return FieldTypeFlags.GUID;
				case FieldType.Geometry:
					return FieldTypeFlags.Geometry;
				case FieldType.Integer:
					return FieldTypeFlags.Integer;
				case FieldType.OID:
					return FieldTypeFlags.OID;
				case FieldType.Raster:
					return FieldTypeFlags.Raster;
				case FieldType.Single:
					return FieldTypeFlags.Single;
				case FieldType.SmallInteger:
					return FieldTypeFlags.SmallInteger;
				case FieldType.String:
					return FieldTypeFlags.String;
				case FieldType.XML:
					return FieldTypeFlags.XML;

					#endregion
			}

			// Reached for any FieldType without a case above, including values outside the enum.
			throw new InvalidEnumArgumentException("FieldsParameterUnexpectedFieldType", (int)type, typeof(FieldType));
		}

		// -------------------------------------------------------------------------

		bool IsAccepted(IField field) => field != null && this.Filter(field);
	}
}
