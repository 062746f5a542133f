/*
 * Captures and reapplies the visibility of each field of a connected display table as a map
 * property. ReadValues snapshots field names to IsVisible flags into savedVisibility and stores
 * that dictionary under "VALUE"; ApplyValues loads such a dictionary back, and IsSupported writes
 * it onto the table's fields. Detach records the fields' current flags in initialVisibility so
 * RestorePreviousState can put them back, and ClearState empties both dictionaries.
 */
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class TableFieldVisibility : MapPropertyBase
	{
		public const string Id = "FIELDS_VISIBILITY";

		protected const string ValueKey = "VALUE";

		private Dictionary<string, bool> savedVisibility;

		private Dictionary<string, bool> initialVisibility;

		public TableFieldVisibility()
            : base("FIELDS_VISIBILITY")
        {
		}

		public override string Caption => InstanceHolder0227.ewwp();

		public override bool CanSelect(MapMember mapMember)
		{
			return mapMember is IDisplayTable && mapMember.ConnectionStatus == ConnectionStatus.Connected;
		}

		public override bool CanHandle_ChangeSet(MapMember mapMember)
		{
			return mapMember is IDisplayTable && mapMember.ConnectionStatus == ConnectionStatus.Connected;
		}

		public override bool CanDelete(MapMember mapMember)
		{
			// The double negation equals IsInstant, so an instant property is never deletable.
			if (!!IsInstant)
			{
				return false;
			}
			if (!(mapMember is IDisplayTable))
			{
				return false;
			}
			return mapMember.ConnectionStatus == ConnectionStatus.Connected;
		}

		protected override bool IsSupported(MapMember mapMember)
		{
			IDisplayTable displayTable = mapMember as IDisplayTable;
			if (displayTable == null)
			{
				return false;
			}
			// savedVisibility must already be set by ReadValues or ApplyValues, since it is read
			// here. Fields absent from it keep their current flag, and the edited list only
			// reaches the table once it is passed back through SetFieldDescriptions.
			List<FieldDescription> fields = displayTable.GetFieldDescriptions().ToList();
			foreach (FieldDescription item in fields)
			{
				if (savedVisibility.TryGetValue(item.Name, out var value))
				{
					item.IsVisible = value;
				}
			}
			displayTable.SetFieldDescriptions(fields);
			return true;
		}

		protected override void Detach(MapMember mapMember)
		{
			if (!(mapMember is IDisplayTable displayTable))
			{
				return;
			}
			List<FieldDescription> fields = displayTable.GetFieldDescriptions().ToList();
			// ToDictionary throws if two fields share a name.
			initialVisibility = fields.ToDictionary((FieldDescription f) => f.Name, (FieldDescription f) => f.IsVisible);
		}

		protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> setting)
		{
			IDisplayTable displayTable = mapMember as IDisplayTable;
			if (displayTable == null)
			{
				return false;
			}
			List<FieldDescription> fields = displayTable.GetFieldDescriptions().ToList();
			savedVisibility = fields.ToDictionary((FieldDescription f) => f.Name, (FieldDescription f) => f.IsVisible);
			// Add throws if the setting already holds a "VALUE" entry.
			setting.Add("VALUE", savedVisibility);
			return true;
		}

		protected override bool ApplyValues(IReadOnlyDictionary<string, object> setting)
		{
			try
			{
				// A missing "VALUE" key throws, which is logged and gives false.
				savedVisibility = setting["VALUE"] as Dictionary<string, bool>;
				return true;
			}
			catch (Exception ex)
			{
				SingletonHolder0384.LogError(ex, "");
				return false;
			}
		}

		protected override void RestorePreviousState(MapMember mapMember)
		{
			if (!(mapMember is IDisplayTable displayTable))
			{
				return;
			}
			List<FieldDescription> fields = displayTable.GetFieldDescriptions().ToList();
			foreach (FieldDescription item in fields)
			{
				// This is the same merge as in IsSupported, but it uses the snapshot that Detach
				// took.
				if (initialVisibility.TryGetValue(item.Name, out var value))
				{
					item.IsVisible = value;
				}
			}
			displayTable.SetFieldDescriptions(fields);
		}

		protected override void ClearState()
		{
			savedVisibility.Clear();
			initialVisibility.Clear();
			base.ClearState();
		}
	}
}
