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
            FeatureSource output = Source.Output;
            bool useSelection = Source.UseSelection;
            FeatureClass featureClass = TargetFeatureClass;
            Geometry queryGeometry = output.GetQueryGeometry(useSelection, null);
            FieldCapitalizationSettings[] insertFields = ObjectIds.Select(index => new FieldCapitalizationSettings(index)).ToArray();
            var insertCursor = new GeometryBufferCursor(Source.Input, Source.SpatialReference, queryGeometry, null)
            {
                TargetFeatureClass = featureClass,
                FieldSettings = insertFields,
                AreaCalculator = AreaCalculator.Create(Source.Units),
                PerimeterCalculator = PerimeterCalculator.Create(Source.Units)
            };

            EditOperation createOperation = CreateEditOperation("Import from KML");
            createOperation.Callback(editContext =>
            {
                editContext.Invalidate(featureClass);
                insertCursor.Execute(cancelTracker, null);
                editContext.Invalidate(featureClass);
            }, featureClass);
            await createOperation.ExecuteAsync().HandleEditResultAsync(true);

            FieldCapitalizationSettings[] updateFields = GetUpdateFieldIndexes().Select(index => new FieldCapitalizationSettings(index)).ToArray();
            var updateCursor = new FeatureQueryCursor(output, useSelection, false, null)
            {
                TargetFeatureClass = featureClass,
                FieldSettings = updateFields
            };

            EditOperation updateOperation = CreateEditOperation(StringResourceDecoder.Decrypt("", 58782));
            updateOperation.Callback(editContext =>
            {
                editContext.Invalidate(featureClass);
                updateCursor.Execute(cancelTracker, null);
                editContext.Invalidate(featureClass);
            }, featureClass);
            await updateOperation.ExecuteAsync().HandleEditResultAsync(true);
        }

        private List<int> GetUpdateFieldIndexes()
        {
            FeatureSource input = Source.Input;
            FeatureSource output = Source.Output;
            List<IFieldDefinition> inputFields = input.GetFields();
            List<IFieldDefinition> outputFields = output.GetFields();
            var mapping = new Dictionary<string, int>();
            foreach (IFieldDefinition field in outputFields)
            {
                string name = field.Name;
                if (FieldAliases.TryGetValue(name, out string alias))
                {
                    mapping[alias] = output.FindField(name);
                }
                else
                {
                    string aliasName = field.AliasName;
                    IFieldDefinition match = field.IsSystemField
                        ? inputFields.FirstOrDefault(f => f.IsSystemField && string.Equals(f.AliasName, aliasName, StringComparison.OrdinalIgnoreCase))
                        : inputFields.FirstOrDefault(f => !f.IsSystemField && string.Equals(f.AliasName, aliasName, StringComparison.OrdinalIgnoreCase));
                    if (match != null && FieldAliases.TryGetValue(match.Name, out alias))
                        mapping[alias] = output.FindField(name);
                }
            }
            return output.GetFieldIndexes(TargetFeatureClass, mapping);
        }
    }
}
