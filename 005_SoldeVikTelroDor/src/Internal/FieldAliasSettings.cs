/*
 * Copies the aliases of a connected table-like map member's fields into a map keyed by field name,
 * and writes such a map back onto a member's fields. ReadValues captures the aliases into _aliases
 * and publishes the map under the "aliases" key. ApplyValues takes a map back from a values
 * dictionary, and IsSupported copies the matching aliases onto the member's field descriptions.
 * Detach snapshots the member's current aliases into _savedAliases so RestorePreviousState can
 * write them back, and ClearState empties both maps.
 */
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class FieldAliasSettings : MapPropertyBase
	{
		public FieldAliasSettings()
			: base(FieldAliasesKey)
		{ }
		public const string FieldAliasesKey = "FIELD_ALIASES";
		protected const string ValueKey = "VALUE";

		private Dictionary<string, string> _aliases;
		private Dictionary<string, string> _savedAliases;

		public override string Caption => Properties.Resources.ExportFieldsTemplateAliasesCaption;

		public override bool CanSelect(MapMember mapMember) => mapMember is IDisplayTable && mapMember.ConnectionStatus == ConnectionStatus.Connected;
		public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is IDisplayTable && mapMember.ConnectionStatus == ConnectionStatus.Connected;
		/// <summary>
		/// Unlike CanSelect, deleting is also refused while IsInstant is set.
		/// </summary>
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
				// Fields whose names are not in the map keep their current alias. _aliases must
				// already hold a map, so ReadValues or ApplyValues has to run first.
				if (_aliases.TryGetValue(f.Name, out string val))
					f.Alias = val;
			}
			inLayerTable.SetFieldDescriptions(fields);
			return true;
		}

		protected override void Detach(MapMember mapMember)
		{
			if (mapMember is not IDisplayTable inLayerTable)
				return;

			var fields = inLayerTable.GetFieldDescriptions();
			_savedAliases = fields.ToDictionary(v => v.Name, v => v.Alias);
		}

		protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> values)
		{
			if (mapMember is not IDisplayTable inLayerTable)
				return false;

			_aliases = inLayerTable.GetFieldDescriptions().ToDictionary(v => v.Name, v => v.Alias);
			values.Add("aliases", _aliases);
			return true;
		}
		protected override bool ApplyValues(IReadOnlyDictionary<string, object> values)
		{
			try
			{
				// A missing "aliases" key throws, is logged and returns false. A value of another
				// type gives a null map without an error.
				_aliases = values["aliases"] as Dictionary<string, string>;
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
				// Fields that are not in the snapshot keep their present alias.
				if (_savedAliases.TryGetValue(f.Name, out string val))
					f.Alias = val;
			}
			inLayerTable.SetFieldDescriptions(fields);
		}

		protected override void ClearState()
		{
			_aliases?.Clear();
			_savedAliases?.Clear();
			base.ClearState();
		}
	}
}
