/*
 * Exposes further field-type groups drawn from Utils and turns ArcGIS tables and layer display
 * tables into lists of IFieldDefinition. A plain Table maps each of its fields through ToXt. A
 * display table maps its field descriptions instead, each given the base table's name. GetXtFields
 * then passes that list to ReorderDescriptions so it follows the layer's own field order.
 * Descriptions with no matching layer field are dropped by that reordering.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    internal static class XtFieldTypeSets
    {
        public static IEnumerable<FieldType> XtGroup1FieldTypes => _xtGroup1FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup1FieldTypes = Utils.TextFieldTypes;

        public static IEnumerable<FieldType> XtGroup2FieldTypes => _xtGroup2FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup2FieldTypes = Utils.NumericFieldTypes;

        public static IEnumerable<FieldType> XtGroup3FieldTypes => _xtGroup3FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup3FieldTypes = Utils.ScaleFieldTypes;

        public static IEnumerable<FieldType> XtGroup4FieldTypes => _xtGroup4FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup4FieldTypes = Utils.LongFieldTypes;

        /// <summary>
        /// Tests membership in Utils.LongFieldTypes, the same sequence XtGroup4FieldTypes exposes.
        /// </summary>
        public static bool IsXtFieldTypeA(this FieldType type)
        {
            return Utils.LongFieldTypes.Contains(type);
        }

        public static IEnumerable<FieldType> XtGroup5FieldTypes => _xtGroup5FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup5FieldTypes = Utils.IntegerFieldTypes;

        public static bool IsXtFieldTypeB(this FieldType type)
        {
            return Utils.IntegerFieldTypes.Contains(type);
        }

        public static IEnumerable<FieldType> XtGroup6FieldTypes => _xtGroup6FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup6FieldTypes = Utils.XtGroup6FieldTypes;

        public static IEnumerable<FieldType> XtGroup7FieldTypes => _xtGroup7FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup7FieldTypes = Utils.FieldsToIgnore;

        public static bool IsXtFieldTypeC(this FieldType type)
        {
            return Utils.FieldsToIgnore.Contains(type);
        }

        public static IEnumerable<FieldType> XtGroup8FieldTypes => _xtGroup8FieldTypes;

        private static readonly IEnumerable<FieldType> _xtGroup8FieldTypes = Utils.XtGroup8FieldTypes;

        /// <summary>
        /// Gets the XtFields from a Table
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        internal static List<IFieldDefinition> GetXtFields(this Table table)
        {
            var fields = table.GetFields();
            // Keeps the table's field order, with one definition per field.
            return fields.Select(f => f.ToXt()).ToList();
        }

        internal static List<IFieldDefinition> BuildXtFieldList(this IDisplayTable iDisplayTable)
        {
            // The name comes from the base table rather than from the display table's own table,
            // so every description in the result carries that one name.
            Table table = iDisplayTable.GetTable().GetBaseTable();
            string dbName = table.GetName();

            // Grab the description list and map to a field list
            return iDisplayTable.GetFieldDescriptions().Select(d => d.ToXt(dbName)).ToList();
        }

        /// <summary>
        /// Returns a list of textual field descriptions mapping to a layer table/field
        /// </summary>
        /// <param name="iDisplayTable"></param>
        /// <returns></returns>
        internal static List<IFieldDefinition> GetXtFields(this IDisplayTable iDisplayTable)
        {
            var descriptions = BuildXtFieldList(iDisplayTable);
            var fields = iDisplayTable.GetFields();

            // Reorder in layer's field order:
            if (fields != null)
            {
                // When the field list is null, the descriptions keep the order
                // GetFieldDescriptions gave them.
                return ReorderDescriptions(descriptions, fields);
            }

            return descriptions;
        }

        private static List<IFieldDefinition> ReorderDescriptions(List<IFieldDefinition> descriptions, IReadOnlyList<ArcGIS.Core.Data.Field> fields)
        {
            // Reordering fields to make more sense: match alias to field names and then field list order:
            var sortedFields = new List<IFieldDefinition>(fields.Count);
            // Walks the layer fields so that the output follows their order. For fields [OBJECTID,
            // NAME] and descriptions [name, objectid, extra], the result is [objectid, name] and
            // extra is dropped.
            foreach (var field in fields)
            {
                var aliasName = field.Name;
                var idx = descriptions.FindIndex(x => x.Name.Equals(aliasName, StringComparison.OrdinalIgnoreCase)); // The description's attribute field may be different case from layer's field name

                // A layer field with no matching description adds nothing, so the result can be
                // shorter than the field list.
                if (idx < 0)
                    continue;

                var xtField = descriptions[idx];
                // Removing the match from the input list means each description is used at most
                // once, so a second field with the same name finds nothing. The caller's list is
                // changed too.
                descriptions.RemoveAt(idx);
                sortedFields.Add(xtField);
            }

            return sortedFields;
        }
    }
}
