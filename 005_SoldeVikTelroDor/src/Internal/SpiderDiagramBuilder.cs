using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Near (spider diagram): creates the output polyline feature class with the near fields the options ask for and writes,
/// for each input feature, a line to each of its near features (see <see cref="AlignmentCursorSource"/>).
/// </summary>
internal sealed class SpiderDiagramBuilder
{
    private readonly SpiderDiagramSettings _settings;

    public SpiderDiagramBuilder(SpiderDiagramSettings settings)
    {
        _settings = settings;
    }

    /// <summary>True when input features were skipped (they have no shape to draw a line from).</summary>
    public bool HasWarnings { get; private set; }

    public Task ExecuteAsync(ICancelTracker cancelTracker)
    {
        return QueuedTask.Run(async () =>
        {
            ExportOptions options = _settings.Options;
            FeatureSource input = _settings.MainSource;
            CancellationToken? token = (cancelTracker as ICancellationSource)?.Token;

            if (_settings.Overwrite && DatasetUtilities.DatasetExists(_settings.OutputWorkspace, _settings.OutputName))
            {
                IGPResult deleteResult = await GeoprocessingHelpers.DeleteAsync(Path.Combine(_settings.OutputWorkspace, _settings.OutputName), token);
                GeoprocessingHelpers.CheckResult(deleteResult, GeoprocessingHelpers.ToolNames.DeleteDomainTool);
            }

            DatasetCreator.DatasetResult created = await DatasetCreator.CreateFeatureClassAsync(_settings.OutputWorkspace, _settings.OutputName,
                GeometryType.Polyline, input.GetSpatialReference(), null, false, false, null, null, cancelTracker);
            FeatureClass output = await DatasetUtilities.OpenDatasetAsync<FeatureClass>(created.OutputPath ?? _settings.OutputWorkspacePath);

            var fields = new (bool Add, string Name, FieldType Type)[]
            {
                (options.ShowDistance, options.DistanceFieldName, FieldType.Double),
                (options.AddDistanceAlong, options.DistanceAlongFieldName, FieldType.Double),
                (options.ShowFid, options.FidFieldName, _settings.CandidateSources.Select(FieldTypeSets.ToFieldType).Any(t => t == FieldType.BigInteger) ? FieldType.BigInteger : FieldType.Integer),
                (options.AddInputId, options.InputIDFieldName, FieldTypeSets.ToFieldType(input)),
                (options.ShowDatasetPath, options.DatasetPathFieldName, FieldType.String),
                (options.AddXField, options.XFieldName, FieldType.Double),
                (options.AddYField, options.YFieldName, FieldType.Double),
                (options.AddInputX, options.InputXFieldName, FieldType.Double),
                (options.AddInputY, options.InputYFieldName, FieldType.Double),
                (options.AddAngle, options.AngleFieldName, FieldType.Double),
                (options.AddLineSide, options.LineSideFieldName, FieldType.SmallInteger)
            };
            GeoprocessingHelpers.FieldDefinition[] added = fields.Where(f => f.Add && !string.IsNullOrEmpty(f.Name))
                .Select(f => new GeoprocessingHelpers.FieldDefinition(f.Name, f.Type, null) { Length = f.Type == FieldType.String ? 254 : null })
                .ToArray();
            if (added.Length > 0)
            {
                IGPResult result = await GeoprocessingHelpers.AddFields(output, token, added);
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
            }

            FeatureClassDefinition definition = output.GetDefinition();
            var indexes = new SentinelDefaults
            {
                QuinaryIndex = definition.FindField(options.DistanceFieldName),
                PrimaryIndex = definition.FindField(options.DistanceAlongFieldName),
                SecondaryIndex = definition.FindField(options.FidFieldName),
                TertiaryIndex = definition.FindField(options.InputIDFieldName),
                DatasetPath = definition.FindField(options.DatasetPathFieldName),
                OffsetX = definition.FindField(options.XFieldName),
                OffsetY = definition.FindField(options.YFieldName),
                QuaternaryIndex = definition.FindField(options.InputXFieldName),
                OffsetZ = definition.FindField(options.InputYFieldName),
                Angle = definition.FindField(options.AngleFieldName),
                SenaryIndex = definition.FindField(options.LineSideFieldName)
            };

            var writer = new AlignmentCursorSource(input, _settings.UseOnlySelectedMainSource)
            {
                Table = output,
                FieldIndexes = indexes,
                Sources = _settings.CandidateSources,
                Options = options
            };
            writer.Run(cancelTracker, null);
            HasWarnings = writer.SkippedCount > 0;
        });
    }
}
