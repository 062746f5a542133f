/*
 * Builds a dictionary that maps a key of each KML container to the field specs found in its
 * features, starting from the content opened at a path. GetFieldMap opens that content and hands
 * it to BuildFieldMap. BuildFieldMap gathers fields from every direct child feature through
 * CollectFeatureFields and the GetSchemaAttributes overloads, and files them under the container's
 * key. It then recurses into each child NodeContainer and merges the nested results into the same
 * dictionary, so containers that share a key end up with one combined, deduplicated list.
 */
using ArcGIS.Core.Data;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FieldMapBuilder
    {
        public static IDictionary<string, List<KmlFieldSpec>> GetFieldMap(string path)
        {
            // The direct cast throws InvalidCastException if the opened object is neither an
            // IKmlContainer nor null.
            IDictionary<string, List<KmlFieldSpec>> fieldMap = BuildFieldMap((IKmlContainer)CacheCursor.egqo(InstanceHolder4072.eels(), path, true));
            return fieldMap;
        }

        /// <summary>
        /// From GetFieldMap the seed list is null at the top level and an empty list at every
        /// deeper level, so each level starts with no inherited fields.
        /// </summary>
        private static IDictionary<string, List<KmlFieldSpec>> BuildFieldMap(IKmlContainer database, List<KmlFieldSpec> fieldsToMerge = null)
        {
            string key;
            List<KmlFieldSpec> allNames;
            List<KmlFieldSpec> list;

            // The seed is copied so the caller's list is never changed by the adds below.
            List<KmlFieldSpec> temp = fieldsToMerge == null ? new List<KmlFieldSpec>() : new List<KmlFieldSpec>(fieldsToMerge);
            IReadOnlyList<KmlFeature> defs = CacheValidator.egpk(database);
            foreach (var def in defs)
            {
                CollectFeatureFields(def, temp);
            }

            // Distinct keeps the first occurrence of each spec in its original order, using
            // KmlFieldSpec's own equality.
            temp = temp.Distinct().ToList();
            Dictionary<string, List<KmlFieldSpec>> output = new Dictionary<string, List<KmlFieldSpec>>();

            // A null key or an empty list stores nothing for this level, but the nested containers
            // below are still visited and can still add entries.
            if (LedgerBuffer.ehfw(database) != null && temp.Count > 0)
            {
                output.Add(LedgerBuffer.ehfw(database), temp);
            }
            // Each child container gets its own fresh seed because temp was reused above for this
            // level's fields.
            foreach (var d in defs.OfType<NodeContainer>())
            {
                temp = (fieldsToMerge != null) ? new List<KmlFieldSpec>(fieldsToMerge) : new List<KmlFieldSpec>();
                foreach (var o in BuildFieldMap(d, temp))
                {
                    string keyResult = o.Key;

                    key = keyResult;
                    // Remove followed by Add merges into an existing entry. For example, if output
                    // holds "A" -> [x, y] and the child returns "A" -> [y, z], the stored list
                    // becomes [x, y, z].
                    if (output.Remove(key, out list))
                    {
                        list.AddRange(o.Value);
                        allNames = list.Distinct().ToList();
                    }
                    else
                    {
                        // The child's list is stored as is, because it was already deduplicated at
                        // its own level.
                        allNames = o.Value;
                    }
                    output.Add(key, allNames);
                }

            }

            return output;
        }

        /// <summary>
        /// Only appends to result, so duplicates are possible here and are removed by the caller.
        /// </summary>
        private static void CollectFeatureFields(KmlFeature def, List<KmlFieldSpec> result)
        {
            if (!string.IsNullOrEmpty(ImportScanner.ehee(def)))
            {
                result.Add(KmlFieldSpec.VisibilityField);
            }

            if (!string.IsNullOrEmpty(ImportTracker.eheg(def)))
            {
                result.Add(KmlFieldSpec.OpenField);
            }

            if (ImportUpdater.ehei(def) is KmlTimeSpan)
            {
                result.Add(KmlFieldSpec.ColorField);
                result.Add(KmlFieldSpec.WidthField);
            }

            if (ImportUpdater.ehei(def) is KmlTimeStamp)
            {
                result.Add(KmlFieldSpec.FillField);
            }

            if (def is KmlPlacemark flyrDef)
            {
                ExtendedDataSet mapDef = ImportWriter.ehem(flyrDef);
                if (mapDef != null)
                {
                    List<SchemaData> sfaDefs = CacheDecoder.egoa(mapDef);
                    if (sfaDefs != null)
                    {
                        KmlSchema parentSchema = null;
                        // Climbs the parent chain until it reaches a Document or runs out of
                        // parents. Schemas are looked up only in that nearest enclosing Document,
                        // and without one the schema-data step is skipped while the data items
                        // below are still read.
                        KmlFeature parent = ExportThrottle.egwc(def);

                        while (parent != null && (parent is not Document))
                        {
                            parent = ExportThrottle.egwc(parent);
                        }

                        Document parentschem = parent as Document;

                        if (parentschem != null)
                        {
                            foreach (var sfaDef in sfaDefs)
                            {
                                string tableName = LedgerDecoder.ehga(sfaDef);
                                // Each SchemaData name is resolved in the document, and names that
                                // match no schema add nothing.
                                parentSchema = LedgerEncoder.ehgc(parentschem, tableName);
                                if (parentSchema != null)
                                {
                                    result.AddRange(GetSchemaAttributes(parentSchema));
                                }
                            }
                        }
                    }

                    List<DataItem> fields = LedgerHandler.ehgg(mapDef);
                    if (fields != null)
                    {
                        // Every extended data item becomes a String-typed field. Cast throws
                        // during AddRange if a created value is not a KmlFieldSpec.
                        result.AddRange(fields.Select(m => adca.egdo(ImportCursor.ehfo(m), FieldType.String)).Cast<KmlFieldSpec>());
                    }
                }

                KmlGeometry featureCls = ExportResolver.egvo(flyrDef);
                if (featureCls != null)
                {
                    result.AddRange(GetSchemaAttributes(featureCls));
                }
            }

            if (def is GroundOverlay)
            {
                result.Add(KmlFieldSpec.AltitudeField);
                result.Add(KmlFieldSpec.AltitudeModeField);
                result.Add(KmlFieldSpec.ExtrudeField);
            }
        }

        /// <summary>
        /// Flattens nested MultiGeometry parts recursively. For example, two parts that both
        /// implement IAltitudeSettings yield Label and AltitudeMode twice, and the caller later
        /// removes the repeats.
        /// </summary>
        private static IEnumerable<KmlFieldSpec> GetSchemaAttributes(KmlGeometry geometry)
        {
            var attrs = new List<KmlFieldSpec>();
            switch (geometry)
            {
                case MultiGeometry multi:
                    foreach (KmlGeometry part in acnw.efbg(multi))
                    {
                        attrs.AddRange(GetSchemaAttributes(part));
                    }

                    // A MultiGeometry returns here, so the interface checks in the default branch
                    // apply only to its parts, never to the collection itself.
                    return attrs;
                default:
                    {
                        if (geometry is IAltitudeSettings)
                        {
                            attrs.Add(KmlFieldSpec.LabelField);
                            attrs.Add(KmlFieldSpec.AltitudeModeField);
                        }
                        if (geometry is IVisibilityState)
                        {
                            attrs.Add(KmlFieldSpec.TessellateField);
                        }
                        if (geometry is Track2 || geometry is MultiTrack)
                        {
                            attrs.Add(KmlFieldSpec.FillField);
                        }

                        break;
                    }
            }

            return attrs;
        }

        /// <summary>
        /// Each schema field is converted by GeometryConversion.CreateFieldDefinition and upcast.
        /// The sequence is lazy and runs when the caller's AddRange enumerates it.
        /// </summary>
        private static IEnumerable<KmlFieldSpec> GetSchemaAttributes(KmlSchema schema)
        {
            var fields = ImportBinder.ehfk(schema);
            return fields.Select(GeometryConversion.CreateFieldDefinition).Select<SchemaField, KmlFieldSpec>(field => field);
        }
    }
}
