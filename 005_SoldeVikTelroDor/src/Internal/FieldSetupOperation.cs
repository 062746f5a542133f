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
      FeatureClass targetFeatureClass = this.GetTargetFeatureClass();
      ExportOptions options = this.source.Options;

      if (options.AddDistanceField)
      {
        this._fieldMap.DistanceField = await this.AddField(targetFeatureClass, options.DistanceFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddSourceIdField)
      {
        FieldType idFieldType = this.source.CandidateSources
          .Select(s => s.ObjectIdFieldType)
          .Any(t => t == FieldType.BigInteger) ? FieldType.BigInteger : FieldType.Integer;
        this._fieldMap.SourceIdField = await this.AddField(targetFeatureClass, options.SourceIdFieldName, idFieldType, 9, 0, 255);
      }

      if (options.AddSourceNameField)
      {
        this._fieldMap.SourceNameField = await this.AddField(targetFeatureClass, options.SourceNameFieldName, FieldType.String, 9, 0, FIELD_LENGTH);
      }

      if (options.AddXField)
      {
        this._fieldMap.XField = await this.AddField(targetFeatureClass, options.XFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddYField)
      {
        this._fieldMap.YField = await this.AddField(targetFeatureClass, options.YFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddZField)
      {
        this._fieldMap.ZField = await this.AddField(targetFeatureClass, options.ZFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddMField)
      {
        this._fieldMap.MField = await this.AddField(targetFeatureClass, options.MFieldName, FieldType.Double, 0, 0, 255);
      }

      if (options.AddPartField)
      {
        this._fieldMap.PartField = await this.AddField(targetFeatureClass, options.PartFieldName, FieldType.SmallInteger, 9, 0, 255);
      }
    }

    protected override async Task FinalizeAsync(ICancelTracker cancelTracker)
    {
      SelectionLayer layer = new SelectionLayer(this.source.InputSource, this.source.CandidateSources, this._fieldMap, this.source.Options);
      FeatureClass targetFeatureClass = this.GetTargetFeatureClass();

      EditOperation op = this.CreateEditOperation("Import From File Geodatabase");
      op.Callback(context =>
      {
        context.Invalidate(targetFeatureClass);
        layer.Process(cancelTracker, null);
        context.Invalidate(targetFeatureClass);
      }, targetFeatureClass);
      await op.ExecuteAsync().ThrowOnFailure(true);

      this.SetResult(layer.Result);
    }

    private async Task<Field> AddField(
      FeatureClass fc,
      string fieldName,
      FieldType fieldType,
      int precision = 9,
      int scale = 0,
      int length = 255)
    {
      if (string.IsNullOrEmpty(fieldName))
        return null;

      IReadOnlyList<Field> fields = fc.GetDefinition().GetFields();
      int index = fc.GetDefinition().FindField(fieldName);
      if (index >= 0)
        return fields[index];

      IGPResult result = await GeoprocessingHelpers.AddFieldAsync(fc, fieldName, fieldType, precision, scale, length, "", true, false, "", null);
      GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddField);

      fields = fc.GetDefinition().GetFields();
      index = fc.GetDefinition().FindField(fieldName);
      return index >= 0 ? fields[index] : null;
    }
  }
}
