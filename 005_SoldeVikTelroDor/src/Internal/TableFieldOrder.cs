/*
 * Reorders the fields of a map's display table by a saved list of field names, and can put back
 * the order the table had before. ReadValues records the current non-system field names into a
 * settings dictionary, ApplyValues loads such a list into _order, and IsSupported applies that
 * list to a table. Detach captures the table's full order first, so that RestorePreviousState can
 * reapply it. The two cached lists are the state these calls share, and ClearState drops both.
 * System fields (object ID, global ID, geometry, and a feature class's area and length fields) are
 * left out of the saved list and keep their original indexes when fields are reordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TableFieldOrder : MapPropertyBase
    {
        public const string FieldOrderKey = "FIELD_ORDER";
        protected const string ValueKey = "VALUE";

        /// <summary>
        /// Non-system field names in the order to apply; set by ReadValues or ApplyValues, and null
        /// after ClearState or when the stored value is not a string list.
        /// </summary>
        private IReadOnlyList<string> _order;
        /// <summary>
        /// Every field name, system ones included, as the table had them when Detach ran;
        /// RestorePreviousState reorders by this list.
        /// </summary>
        private IReadOnlyList<string> _originalOrder;

        public TableFieldOrder() : base(StringResourceDecoder.Decrypt("Copy Domain Names", 58755)) { }

        public override string Caption => InstanceHolder0107.GetCaption();

        #region overridden (Context Menu)

        /// <summary>
        /// Only connected display tables qualify; CanHandle_ChangeSet and CanDelete apply the same
        /// test.
        /// </summary>
        public override bool CanSelect(MapMember mapMember)
        {
            return (mapMember is IDisplayTable) && mapMember.ConnectionStatus == ConnectionStatus.Connected;
        }

        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            return (mapMember is IDisplayTable) && mapMember.ConnectionStatus == ConnectionStatus.Connected;
        }

        public override bool CanDelete(MapMember mapMember)
        {
            if (!!IsInstant)
                return false;

            return (mapMember is IDisplayTable) && mapMember.ConnectionStatus == ConnectionStatus.Connected;
        }

        protected override bool IsSupported(MapMember mm)
        {
            if (!(mm is IDisplayTable table)) return false;

            // get the field names
            var names_all = table.GetFieldDescriptions();

            var names_selected = new List<FieldDescription>();

            // the ordinary fields in the saved order
            names_selected.AddRange(EnumerableExtensions.JoinBy<FieldDescription, string>(GetEditableFields(table), _order, fd => fd.Name));

            var names_excluded = GetSystemFieldNames(table).ToList();

            // Fields that were neither placed by the join nor are system fields are appended in
            // their current order, so fields absent from the saved list are kept rather than
            // dropped.
            var names_rest = names_all.Where(name_a => names_selected.All(name_s => name_s.Name != name_a.Name)
                                                       && names_excluded.All(name_x => name_x != name_a.Name));
            names_selected.AddRange(names_rest);

            // the system fields keep their positions
            for (int i = 0; i < names_all.Count; i++)
            {
                // Inserting at each system field's index in ascending order puts it back where it
                // was: with [OBJECTID, A, Shape, B] and a join result of [B, A], OBJECTID goes in
                // at 0 and then Shape at 2, giving [OBJECTID, B, Shape, A].
                if (names_excluded.Contains(names_all[i].Name))
                    names_selected.Insert(i, names_all[i]);
            }

            table.SetFieldDescriptions(names_selected);

            return true;
        }

        #endregion

        #region back up & restore

        protected override void Detach(MapMember mm)
        {
            if (!(mm is IDisplayTable table)) return;

            // Taken before any reordering, so the prior layout can be rebuilt later.
            _originalOrder = table.GetFieldDescriptions().Select(fd => fd.Name).ToList();
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> settings)
        {
            // The as cast leaves _order null when the stored value is not an
            // IReadOnlyList<string>; a read that throws is logged and reported as false.
            try
            {
                // read the field names from the back up
                _order = DictionaryReader.Read(settings, StringResourceDecoder.Decrypt("FIELD_ORDER", 59418)) as IReadOnlyList<string>;
                return true;
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 59422));
                return false;
            }
        }

        protected override bool ReadValues(MapMember mm, Dictionary<string, object> output)
        {
            var table = mm as IDisplayTable;
            if (table is null)
                return false;

            // write the field names to the back up
            _order = GetEditableFields(table).Select(fd => fd.Name).ToList();

            // The stored list is the same one kept in _order, so the table's current non-system
            // order becomes both the saved order and the active order.
            DictionaryWriter.Write(output, StringResourceDecoder.Decrypt("FIELD_ORDER", 60808), _order);
            return true;
        }

        protected override void RestorePreviousState(MapMember mm)
        {
            if (!(mm is IDisplayTable table)) return;

            var fields = EnumerableExtensions.JoinBy<FieldDescription, string>(table.GetFieldDescriptions(), _originalOrder, fd => fd.Name).ToList();

            table.SetFieldDescriptions(fields);
        }

        protected override void ClearState()
        {
            _order = null;
            _originalOrder = null;
            base.ClearState();
        }

        #endregion

        /// <summary>
        /// Collects the first OID, GlobalID and geometry field found by type, plus the area and
        /// length fields when the table's definition is a feature class definition.
        /// </summary>
        private static List<string> GetSystemFieldNames(IDisplayTable table)
        {
            var names = new List<string>();

            var fields = table.GetFieldDescriptions();

            var oid_field = fields.FirstOrDefault(fd => fd.Type == FieldType.OID);
            if (oid_field != null)
                names.Add(oid_field.Name);

            var global_id_field = fields.FirstOrDefault(fd => fd.Type == FieldType.GlobalID);
            if (global_id_field != null)
                names.Add(global_id_field.Name);

            var shape_field = fields.FirstOrDefault(fd => fd.Type == FieldType.Geometry);
            if (shape_field != null)
                names.Add(shape_field.Name);

            // Any other failure in getting the table or its definition is swallowed, leaving only
            // the type-based names.
            try
            {
                using (var definition = table.GetTable().GetDefinition())
                {
                    if (definition is FeatureClassDefinition fc_definition)
                    {
                        // Each lookup that throws NotSupportedException is skipped on its own, so
                        // a failed area lookup does not stop the length field from being added.
                        try
                        {
                            names.Add(fc_definition.GetAreaField());
                        }
                        catch (NotSupportedException)
                        {
                        }

                        try
                        {
                            names.Add(fc_definition.GetLengthField());
                        }
                        catch (NotSupportedException)
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            return names;
        }

        private static IEnumerable<FieldDescription> GetEditableFields(IDisplayTable table)
        {
            // The system names are computed once; fields whose names are among them are filtered
            // out, and the rest keep the table's order.
            var system_names = GetSystemFieldNames(table).ToList();

            return table.GetFieldDescriptions().Where(fd => !system_names.Contains(fd.Name));
        }
    }
}
