/*
 * Adds the optional output attribute fields to the target feature class and then fills it inside
 * one edit operation. PrepareAsync creates or reuses each field whose option is on and stores the
 * resulting Field objects in _fieldMap. FinalizeAsync passes that map, with the source inputs and
 * options, to a SelectionLayer run inside an edit callback, so it depends on PrepareAsync having
 * filled the map first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class FieldSetupOperation : FeatureClassTaskBase<OperationOptions>
  {
    private const int FIELD_LENGTH = 254;
    private bool _isEnabled;
    /// <summary>
    /// Written by PrepareAsync and read by FinalizeAsync; an entry stays unset when its option is
    /// off or its name is empty.
    /// </summary>
    private readonly FieldMap _fieldMap = new FieldMap();

    public FieldSetupOperation(OperationOptions options) : base(options)
    {
    }

    public bool IsEnabled
    {
      get { return this._isEnabled; }
      set { this._isEnabled = value; }
    }

    protected override async Task PrepareAsync(ICancelTracker cancelTracker)
    {
      FeatureClass targetFeatureClass = this.TargetFeatureClass;
      ExportOptions options = this.source.Options;

      if (options.ShowDistance)
      {
        this._fieldMap.LengthField = await this.AddField(targetFeatureClass, options.DistanceFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.ShowFid)
      {
        // Uses BigInteger when any candidate source maps to BigInteger, so mixed sources (one
        // Integer, one BigInteger) give BigInteger; otherwise Integer.
        FieldType idFieldType = this.source.CandidateSources
          .Select(FieldTypeSets.ToFieldType)
          .Any(t => t == FieldType.BigInteger) ? FieldType.BigInteger : FieldType.Integer;
        this._fieldMap.IdField = await this.AddField(targetFeatureClass, options.FidFieldName, idFieldType, 9, 0, 255);
      }

      if (options.ShowDatasetPath)
      {
        // Only the dataset path field uses FIELD_LENGTH (254); the other calls pass 255.
        this._fieldMap.DatasetPath = await this.AddField(targetFeatureClass, options.DatasetPathFieldName, FieldType.String, 9, 0, FIELD_LENGTH);
      }

      if (options.AddXField)
      {
        this._fieldMap.XField = await this.AddField(targetFeatureClass, options.XFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddYField)
      {
        this._fieldMap.YField = await this.AddField(targetFeatureClass, options.YFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddAngle)
      {
        this._fieldMap.Angle = await this.AddField(targetFeatureClass, options.AngleFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddDistanceAlong)
      {
        this._fieldMap.ShapeField = await this.AddField(targetFeatureClass, options.DistanceAlongFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddLineSide)
      {
        this._fieldMap.NoteField = await this.AddField(targetFeatureClass, options.LineSideFieldName, FieldType.SmallInteger, 9, 0, 255);
      }
    }

    protected override async Task FinalizeAsync(ICancelTracker cancelTracker)
    {
      SelectionLayer layer = new SelectionLayer(this.source.InputSource, this.source.CandidateSources, this._fieldMap, this.source.Options, this.source.UseInputSelection);
      FeatureClass targetFeatureClass = this.TargetFeatureClass;

      EditOperation op = this.CreateEditOperation("Import From File Geodatabase");
      // The target is invalidated before and after the layer writes so the edit context does not
      // keep stale rows.
      op.Callback(context =>
      {
        context.Invalidate(targetFeatureClass);
        layer.Execute(cancelTracker, null);
        context.Invalidate(targetFeatureClass);
      }, targetFeatureClass);
      // A failed edit throws with the operation's message and leaves IsEnabled unchanged.
      if (!await op.ExecuteAsync())
        throw new GPException(op.ErrorMessage);

      this.IsEnabled = layer.HasAttributeWriter;
    }

    private async Task<Field> AddField(
      FeatureClass fc,
      string fieldName,
      FieldType fieldType,
      int precision = 9,
      int scale = 0,
      int length = 255)
    {
      // A null or empty name skips the field and leaves null in the map.
      if (string.IsNullOrEmpty(fieldName))
        return null;

      IReadOnlyList<Field> fields = fc.GetDefinition().GetFields();
      int index = fc.GetDefinition().FindField(fieldName);
      // An existing field with the same name is returned as-is, without checking its type or
      // length, so reruns add no duplicates.
      if (index >= 0)
        return fields[index];

      IGPResult result = await GeoprocessingHelpers.AddField(fc, fieldName, fieldType, precision, scale, length, "", true, false, "", null);
      GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddField);

      // The definition is read again because the earlier list lacks the new field; null results if
      // it still is not found.
      fields = fc.GetDefinition().GetFields();
      index = fc.GetDefinition().FindField(fieldName);
      return index >= 0 ? fields[index] : null;
    }
  }
}
