/*
 * Imports features into the target feature class in two edit operations, then fills in their
 * attributes. The first operation runs a buffer cursor that reads the source feature source and
 * writes buffered geometries into the target, using a distance and unit taken from the source
 * options. The second operation runs a query cursor over the output layer and copies its fields
 * into the target through an index map. That map is built by matching fields through FieldAliases.
 * Each operation is awaited through EnsureSucceeded before the next step starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Editing.Attributes;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FieldMappingJob : FeatureImporter<CreateFeaturesParameters>
    {
        public FieldMappingJob(GeometryType gt, CreateFeaturesParameters parameters) : base(gt, parameters)
        {
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            FeatureSource output = Source.Layer;
            bool useSelection = Source.IsEnabled;
            FeatureClass featureClass = FeatureClass;
            Geometry queryGeometry = SelfHolder0993.CreateGeometry(output, useSelection, null);
            // Builds one settings entry per ObjectIds value, keeping the ObjectIds order, to serve
            // as the insert cursor's field buffer.
            FieldCapitalizationSettings[] insertFields = ObjectIds.Select(index => new FieldCapitalizationSettings(index)).ToArray();
            var insertCursor = new GeometryBufferCursor(Source.FeatureSource, Source.UseSelection, queryGeometry, null)
            {
                Target = featureClass,
                Buffer = insertFields,
                Distance = AreaCalculator.GetValue(Source.Options),
                DistanceUnit = PerimeterCalculator.GetUnit(Source.Options)
            };

            EditOperation createOperation = CreateEditOperation("Import from KML");
            createOperation.Callback(editContext =>
            {
                // Invalidating the class before and after the cursor runs tells the edit context
                // that the dataset changed, so undo/redo and the display pick up the rows written
                // inside the callback.
                editContext.Invalidate(featureClass);
                insertCursor.Execute(cancelTracker, null);
                editContext.Invalidate(featureClass);
            }, featureClass);
            await createOperation.ExecuteAsync().EnsureSucceeded(true);

            // Unlike the insert pass, this buffer has one entry per target field, holding the
            // output-layer field index to read from, or -1.
            FieldCapitalizationSettings[] updateFields = GetUpdateFieldIndexes().Select(index => new FieldCapitalizationSettings(index)).ToArray();
            var updateCursor = new FeatureQueryCursor(output, useSelection, false, null)
            {
                Target = featureClass,
                Buffer = updateFields
            };

            EditOperation updateOperation = CreateEditOperation(StringResourceDecoder.Decrypt("", 58782));
            updateOperation.Callback(editContext =>
            {
                editContext.Invalidate(featureClass);
                updateCursor.Execute(cancelTracker, null);
                editContext.Invalidate(featureClass);
            }, featureClass);
            await updateOperation.ExecuteAsync().EnsureSucceeded(true);
        }

        /// <summary>
        /// Returns one index per field of the target class, in definition order. The geometry field
        /// maps to the output layer's geometry field. Every other field maps to the output field
        /// that FieldAliases links to its name, or to -1 if none does.
        /// </summary>
        private List<int> GetUpdateFieldIndexes()
        {
            FeatureSource input = Source.FeatureSource;
            FeatureSource output = Source.Layer;
            List<IFieldDefinition> inputFields = input.GetFields();
            List<IFieldDefinition> outputFields = output.GetFields();
            var mapping = new Dictionary<string, int>();
            foreach (IFieldDefinition field in outputFields)
            {
                string name = field.Name;
                // An output field whose own name is a FieldAliases key maps directly. Any later
                // output field with the same alias overwrites the earlier entry.
                if (FieldAliases.TryGetValue(name, out string alias))
                {
                    mapping[alias] = output.FindField(name);
                }
                else
                {
                    string aliasName = field.AliasName;
                    // Otherwise the input field is looked up by a case-insensitive alias match,
                    // restricted to the same system or non-system kind. The first match wins. For
                    // example, output "NAME_1" with alias "Name" matches input "Title" with alias
                    // "name", and if FieldAliases maps "Title" to "TITLE", mapping["TITLE"]
                    // receives the index of NAME_1.
                    IFieldDefinition match = field.IsSystemField
                        ? inputFields.FirstOrDefault(f => f.IsSystemField && string.Equals(f.AliasName, aliasName, StringComparison.OrdinalIgnoreCase))
                        : inputFields.FirstOrDefault(f => !f.IsSystemField && string.Equals(f.AliasName, aliasName, StringComparison.OrdinalIgnoreCase));
                    if (match != null && FieldAliases.TryGetValue(match.Name, out alias))
                        mapping[alias] = output.FindField(name);
                }
            }
            return FeatureClass.GetDefinition().GetFields().Select(field => field.FieldType == FieldType.Geometry ? output.FindField(output.GetGeometryFieldName())
                : mapping.TryGetValue(field.Name, out int index) ? index : -1).ToList();
        }
    }
}
