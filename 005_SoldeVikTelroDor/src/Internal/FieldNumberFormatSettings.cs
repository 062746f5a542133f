/*
 * Carries the number formats of a connected table-like map member's fields as CIM XML strings
 * keyed by field name, with null standing for no format. ReadValues serializes each field's format
 * into _fieldNumbers and publishes the map under NumberFormatsKey. ApplyValues reads the map back,
 * and IsSupported parses the strings and sets them on the matching fields. Detach snapshots the
 * current formats into _savedFieldNumbers, which RestorePreviousState parses and writes back the
 * same way, and ClearState empties both maps.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class FieldNumberFormatSettings : MapPropertyBase
	{
		public FieldNumberFormatSettings()
			: base(FieldNumberFormatsKey)
		{ }
		public const string FieldNumberFormatsKey = "FIELD_NUMBER_FORMATS";
		protected const string NumberFormatsKey = "NUMBER_FORMATS";
		protected const string FormatOptionsKey = "FORMAT_OPTIONS";
		protected const string ValueKey = "VALUE";

		private Dictionary<string, string> _fieldNumbers;
		private Dictionary<string, string> _savedFieldNumbers;

		public override string Caption => Properties.Resources.ExportFieldsTemplateNumberFormatsCaption;

		public override bool CanSelect(MapMember mapMember) => mapMember is IDisplayTable && mapMember.ConnectionStatus == ConnectionStatus.Connected;
		public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is IDisplayTable && mapMember.ConnectionStatus == ConnectionStatus.Connected;
		public override bool CanDelete(MapMember mapMember)
			=> !IsInstant
				&& mapMember is IDisplayTable
				&& mapMember.ConnectionStatus == ConnectionStatus.Connected;

		protected override bool IsSupported(MapMember mapMember)
		{
			if (mapMember is not IDisplayTable inLayerTable)
				return false;

			var fields = inLayerTable.GetFieldDescriptions();
			foreach (var f in fields)
			{
				if (_fieldNumbers.TryGetValue(f.Name, out string val))
				{
					// A null or empty string clears the field's format instead of being parsed, so
					// a field that had no format when it was captured ends up with none.
					if (string.IsNullOrEmpty(val))
						f.NumberFormat = null;
					else
					{
						// FromXml rebuilds the format object from its serialized form. The as-cast
						// gives null if the result is not a CIMNumberFormat, which also leaves the
						// field with no format.
						var numFormat = ArcGIS.Core.CIM.CIMNumberFormat.FromXml(val) as ArcGIS.Core.CIM.CIMNumberFormat;
						f.NumberFormat = numFormat;
					}
				}
			}
			inLayerTable.SetFieldDescriptions(fields);
			return true;
		}

		protected override void Detach(MapMember mapMember)
		{
			if (mapMember is not IDisplayTable inLayerTable)
				return;

			var fields = inLayerTable.GetFieldDescriptions();
			// ToDictionary throws on a repeated field name, so the snapshot relies on names being
			// unique within the member.
			_savedFieldNumbers = fields.ToDictionary(v => v.Name, GetDefaultNumberFormat);
		}

		protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> values)
		{
			if (mapMember is not IDisplayTable inLayerTable)
				return false;

			// Each field gets an entry, including fields with no format, which map to null.
			_fieldNumbers = inLayerTable.GetFieldDescriptions().ToDictionary(v => v.Name, GetDefaultNumberFormat);
			values.Add(NumberFormatsKey, _fieldNumbers);
			return true;
		}
		protected override bool ApplyValues(IReadOnlyDictionary<string, object> values)
		{
			try
			{
				// A missing NumberFormatsKey entry throws, is logged and returns false. A value of
				// another type leaves a null map.
				_fieldNumbers = values[NumberFormatsKey] as Dictionary<string, string>;
				return true;
			}
			catch (Exception ex)
			{
				Log.Exception(ex);
				return false;
			}
		}

		protected override void RestorePreviousState(MapMember mapMember)
		{
			if (mapMember is not IDisplayTable inLayerTable)
				return;

			var fields = inLayerTable.GetFieldDescriptions();
			foreach (var f in fields)
			{
				// Fields that are not in the snapshot keep the format they have now.
				if (_savedFieldNumbers.TryGetValue(f.Name, out string val))
				{
					if (string.IsNullOrEmpty(val))
						f.NumberFormat = null;
					else
					{
						var numFormat = ArcGIS.Core.CIM.CIMNumberFormat.FromXml(val) as ArcGIS.Core.CIM.CIMNumberFormat;
						f.NumberFormat = numFormat;
					}
				}
			}
			inLayerTable.SetFieldDescriptions(fields);
		}

		protected override void ClearState()
		{
			_fieldNumbers?.Clear();
			base.ClearState();
			_savedFieldNumbers?.Clear();
		}

		/// <summary>
		/// Get the number format CIM string value for the given FieldDescription.
		/// </summary>
		private string GetDefaultNumberFormat(FieldDescription fieldDescription)
		{
			var numberFormat = fieldDescription.NumberFormat;
			// Returning null for a missing format lets it round-trip: IsSupported and
			// RestorePreviousState turn null back into no format.
			if (numberFormat == null) return null;
			return numberFormat.ToXml();
		}
	}
}
