/*
 * Produces one flat, deduplicated list of field specs for all KML features reachable from the
 * content opened at a path. GetFieldsForTable passes that content's features to CollectFields.
 * CollectFields adds specs for each feature from its properties, placemark geometry and extended
 * data, ground-overlay type and the schemas a Document holds. It then recurses into every
 * NodeContainer's children, so every nesting level merges into the single list, and Distinct runs
 * at each level.
 */
using ArcGIS.Core.Data;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SchemaFieldCollector
    {
        public static List<KmlFieldSpec> GetFieldsForTable(string path)
        {
            return CollectFields(CacheDialog.egqq(CacheCursor.egqo(InstanceHolder4072.eels(), path, true)));
        }

        /// <summary>
        /// The features sequence is enumerated twice, once here and once at the container loop, so
        /// it must be safe to enumerate again.
        /// </summary>
        private static List<KmlFieldSpec> CollectFields(IEnumerable<KmlFeature> features)
        {
            List<KmlFieldSpec> attrNames = new List<KmlFieldSpec>();

            foreach (var feature in features)
            {
                if (!string.IsNullOrEmpty(ImportScanner.ehee(feature)))
                {
                    attrNames.Add(KmlFieldSpec.VisibilityField);
                }

                if (!string.IsNullOrEmpty(ImportTracker.eheg(feature)))
                {
                    attrNames.Add(KmlFieldSpec.OpenField);
                }

                if (ImportUpdater.ehei(feature) is KmlTimeSpan)
                {
                    attrNames.Add(KmlFieldSpec.ColorField);
                    attrNames.Add(KmlFieldSpec.WidthField);
                }
                if (ImportUpdater.ehei(feature) is KmlTimeStamp)
                {
                    attrNames.Add(KmlFieldSpec.FillField);
                }

                if (feature is KmlPlacemark placemark)
                {
                    // Geometry attributes come from GetSchemaAttributes, which expands a
                    // MultiGeometry into its parts.
                    if (ExportResolver.egvo(placemark) != null)
                    {
                        attrNames.AddRange(GetSchemaAttributes(ExportResolver.egvo(placemark)));
                    }
                    ExtendedDataSet extendedData = ImportWriter.ehem(placemark);
                    // A missing extended data set is treated the same as having no data items.
                    List<DataItem> dataItems = extendedData == null ? null : ImportResolver.eheo(extendedData);
                    if (dataItems != null)
                    {
                        // Each data item becomes a String-typed field. Cast throws during AddRange
                        // if a created value is not a KmlFieldSpec.
                        attrNames.AddRange(dataItems.Select(m => adca.egdo(ImportCursor.ehfo(m), FieldType.String)).Cast<KmlFieldSpec>());
                        attrNames.AddRange(GetSchemaAttributes(ExportResolver.egvo(placemark)));
                    }
                }

                if (feature is GroundOverlay)
                {
                    attrNames.Add(KmlFieldSpec.AltitudeField);
                    attrNames.Add(KmlFieldSpec.AltitudeModeField);
                    attrNames.Add(KmlFieldSpec.ExtrudeField);
                }

                if (feature is Document document)
                {
                    // Schema fields are taken from every schema the Document holds, rather than
                    // being looked up per placemark.
                    if (InstanceHolder4232.eemy(document) != null && InstanceHolder4232.eemy(document).Count > 0)
                    {
                        foreach (var schema in InstanceHolder4232.eemy(document))
                        {
                            attrNames.AddRange(GetSchemaAttributes(schema));
                        }
                    }
                }
            }

            foreach (var container in features.OfType<NodeContainer>())
            {
                // Recursion depth follows the container nesting depth. Each nested call already
                // returns a distinct list, which is then merged here.
                attrNames.AddRange(CollectFields(ExportValidator.egvk(container)));
            }
            // The final Distinct removes repeats across sibling features and nested levels,
            // keeping the first occurrence in order.
            return attrNames.Distinct().ToList();
        }

        /// <summary>
        /// A MultiGeometry returns after collecting its parts' attributes, while any other geometry
        /// gets the interface and track checks in the default branch.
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
        /// Lazily maps each schema field through GeometryConversion.CreateFieldDefinition, and
        /// nothing runs until AddRange enumerates the result.
        /// </summary>
        private static IEnumerable<KmlFieldSpec> GetSchemaAttributes(KmlSchema schema)
        {
            var fields = ImportBinder.ehfk(schema);
            return fields.Select(GeometryConversion.CreateFieldDefinition).Select<SchemaField, KmlFieldSpec>(field => field);

        }
    }
}
