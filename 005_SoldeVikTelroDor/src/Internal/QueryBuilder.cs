/*
 * Builds query text from the selected object IDs of a feature layer or standalone table, and fills
 * in names for unnamed definition queries. Each Build method finds the first field of type OID,
 * groups the selection's IDs with ArrayExtensions.Chunk and BatchSize, and turns each group into
 * one clause from the field name, fragments from StringResourceDecoder and the IDs joined by a
 * decoded separator. The clauses are joined with OR.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class QueryBuilder
    {
        private const int BatchSize = 1000;

        public static string BuildLayerQuery(BasicFeatureLayer layer)
        {
            var properties = layer.GetSelection();
            var fields = layer.GetFieldDescriptions();
            FieldDescription? fieldDescription = fields.FirstOrDefault((FieldDescription f) => f.Type == FieldType.OID);
            // With no OID field the name is null, and concatenation treats null as empty, so each
            // clause then starts with the first fragment.
            string? oIDFieldName = (fieldDescription == null) ? null : fieldDescription.Name;
            return string.Join(" OR ", ArrayExtensions.Chunk(properties.GetObjectIDs().ToArray(), BatchSize)
                .Select(delegate (long[] objectIds)
                {
                    return oIDFieldName + StringResourceDecoder.Decrypt("", 61410) + string.Join<long>(StringResourceDecoder.Decrypt("", 62682), objectIds) + StringResourceDecoder.Decrypt("", 61721);
                }));
        }

        public static string BuildTableQuery(StandaloneTable table)
        {
            var properties = table.GetSelection();
            var list2 = table.GetFieldDescriptions();
            FieldDescription? oIDField = list2.FirstOrDefault(delegate (FieldDescription f)
            {
                return f.Type == FieldType.OID;
            });
            string? text = (oIDField == null) ? null : oIDField.Name;
            // Same construction as BuildLayerQuery, using the table's selection, its own field
            // list and its own fragment keys.
            return string.Join(" OR ", ArrayExtensions.Chunk(properties.GetObjectIDs().ToArray(), BatchSize)
                .Select(delegate (long[] objectIds)
                {
                    return text + StringResourceDecoder.Decrypt("", 61273) + string.Join<long>(StringResourceDecoder.Decrypt("", 62983), objectIds) + StringResourceDecoder.Decrypt("", 60563);
                }));
        }

        public static DefinitionQuery[] NormalizeDefinitionQueries(DefinitionQuery[] queries)
        {
            int i;

            // Formats the template with index start and keeps reformatting with a rising index
            // until the result is not in queryNames.
            Func<string, List<string>, int, string> get_condition = delegate (string condition, List<string> queryNames, int start)
            {
                int index = start;
                string queryName = string.Format(condition, index);
                while (queryNames.Contains(queryName))
                {
                    queryName = string.Format(condition, index++);
                }
                return queryName;
            };
            // When every query already has a name, the array is returned unchanged.
            if (!queries.Any((DefinitionQuery query) => query.Name == null))
            {
                return queries;
            }
            var dictionary = queries
                .Where(delegate (DefinitionQuery dq)
                {
                    return dq.Name != null;
                })
                .Select(delegate (DefinitionQuery ex)
                {
                    return ex.Name;
                }).ToList();
            // Names are written into the passed array in place; each new name is added to the list
            // so later unnamed queries cannot reuse it, while the search always restarts at 1.
            for (i = 0; i < queries.Length; i++)
            {
                if (queries[i].Name == null)
                {
                    queries[i].Name = get_condition(StringResourceDecoder.Decrypt("", 58618), dictionary, 1);
                    dictionary.Add(queries[i].Name);
                }
            }
            return queries;
        }
    }
}
