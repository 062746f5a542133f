/*
 * Adds a double-typed field to the target feature class when it is missing, then runs a
 * FeatureLabelSource inside an edit operation to fill it. PrepareAsync creates the field through a
 * geoprocessing tool and checks the tool result. FinalizeAsync looks up the field's index and
 * passes it, with the other parameter values, to the label source.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

internal sealed class AddFieldCommand : FeatureClassTaskBase<AddFieldParameters>
{
    public AddFieldCommand(AddFieldParameters parameters) : base(parameters) { }

    protected override async Task PrepareAsync(ICancelTracker cancelTracker)
    {
        string fieldName = source.FieldName;
        FeatureClass featureClass = TargetFeatureClass;

        // Skips the tool call when no field name is given or the field already exists, since
        // FindField returns a non-negative index for an existing field.
        if (string.IsNullOrEmpty(fieldName) || featureClass.GetDefinition().FindField(fieldName) >= 0)
            return;

        cancelTracker?.SetMessage(string.Format(Properties.Resources.AddingFieldMessage, fieldName));

        IGPResult result = await GeoprocessingHelpers.AddField(featureClass, fieldName, FieldType.Double, 0, 0, 255, "", true, false, "", null);
        GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddField);
    }

    protected override async Task FinalizeAsync(ICancelTracker cancelTracker)
    {
        FeatureClass featureClass = TargetFeatureClass;
        // The index is read again here because the field may have been added after any earlier
        // definition was read.
        int fieldIndex = featureClass.GetDefinition().FindField(source.FieldName);

        FeatureLabelSource labelSource = new FeatureLabelSource(source.FeatureSource, source.Source, fieldIndex, source.Tolerance, source.Offset, source.Rotation, source.UseSelection, source.IsEnabled);

        EditOperation editOperation = CreateEditOperation("");
        editOperation.Callback(delegate(EditOperation.IEditContext context)
        {
            // Marks the feature class as changed within the edit so that the label source's writes
            // are picked up.
            context.Invalidate(featureClass);
            labelSource.Execute(cancelTracker, null);
        }, featureClass);

        // ExecuteAsync reports failure by returning false, and that is raised as a GPException
        // carrying the operation's error message.
        if (!await editOperation.ExecuteAsync())
            throw new GPException(editOperation.ErrorMessage);
    }
}
