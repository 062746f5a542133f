using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes Near's rows: for each input feature, one row per near feature found (the closest first, up to the closest count,
/// within the search radius) into the output table, with the near fields whose indexes <see cref="FieldIndexes"/> holds;
/// into a polyline feature class (spider diagram) each row's shape is the line from the input feature to its near feature.
/// </summary>
internal sealed class AlignmentCursorSource
{
    private readonly FeatureSource _input;
    private readonly bool _useSelection;

    public AlignmentCursorSource(FeatureSource input, bool useSelection)
    {
        _input = input;
        _useSelection = useSelection;
    }

    public Table Table { get; set; }

    public SentinelDefaults FieldIndexes { get; set; }

    public FeatureSource[] Sources { get; set; }

    public ExportOptions Options { get; set; }

    /// <summary>True when the run was cancelled before every input feature was written.</summary>
    public bool IsBusy { get; private set; }

    /// <summary>The input features skipped because they have no shape.</summary>
    public int SkippedCount { get; private set; }

    public void Run(ICancelTracker progress, IToolMessages messages)
    {
        var settings = new MeasurementSettings
        {
            UseInputSelection = _useSelection,
            SearchRadius = Options.Tolerance,
            SearchRadiusUnits = Units.Meters,
            IncludeLocations = true,
            MeasureAlongLine = Options.AddDistanceAlong || Options.AddLineSide,
            CalculateAngle = Options.AddAngle,
            DistanceUnits = Options.DistanceUnits,
            MeasurementMode = Options.MeasurementType
        };
        var aligner = new PolygonAligner(_input, Sources, settings);
        var query = new FeatureQuery { Source = _input, UseSelection = _useSelection, Recycling = false };
        bool writesLines = Table is FeatureClass;

        using RowCursor cursor = query.OpenCursor(progress, out long _);
        using InsertCursor insert = Table.CreateInsertCursor();
        using RowBuffer buffer = Table.CreateRowBuffer();
        while (cursor.MoveNext())
        {
            if (progress != null && progress.IsCancellationRequested)
            {
                IsBusy = true;
                break;
            }

            var feature = (Feature)cursor.Current;
            if (feature.GetShape() is not { IsEmpty: false })
            {
                SkippedCount++;
                continue;
            }

            foreach (PolygonAligner.AlignedPoint near in aligner.FindNearbyPoints(feature, Options.MaxRows))
            {
                SetValue(buffer, FieldIndexes.QuinaryIndex, near.Distance);
                SetValue(buffer, FieldIndexes.PrimaryIndex, near.Offset);
                SetValue(buffer, FieldIndexes.SecondaryIndex, near.ObjectId);
                SetValue(buffer, FieldIndexes.TertiaryIndex, feature.GetObjectID());
                SetValue(buffer, FieldIndexes.DatasetPath, near.DatasetPath);
                SetValue(buffer, FieldIndexes.OffsetX, near.TargetLocation?.X);
                SetValue(buffer, FieldIndexes.OffsetY, near.TargetLocation?.Y);
                SetValue(buffer, FieldIndexes.QuaternaryIndex, near.Location?.X);
                SetValue(buffer, FieldIndexes.OffsetZ, near.Location?.Y);
                SetValue(buffer, FieldIndexes.Angle, near.Angle);
                SetValue(buffer, FieldIndexes.SenaryIndex, near.Side == LeftOrRightSide.RightSide ? 1 : 0);
                if (writesLines)
                {
                    FeatureClassDefinition definition = ((FeatureClass)Table).GetDefinition();
                    buffer[definition.GetShapeField()] = near.Location == null || near.TargetLocation == null ? null
                        : PolylineBuilderEx.CreatePolyline(new[] { near.Location, near.TargetLocation }, aligner.SpatialReference)
                            .ProjectTo(definition.GetSpatialReference());
                }

                insert.Insert(buffer);
            }

            progress?.Step();
        }

        insert.Flush();
    }

    private static void SetValue(RowBuffer buffer, int index, object value)
    {
        if (index >= 0)
        {
            buffer[index] = value;
        }
    }
}
