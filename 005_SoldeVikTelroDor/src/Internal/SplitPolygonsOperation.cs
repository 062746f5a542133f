/*
 * Splits polygon features as an ArcGIS Pro edit. The constructor rejects a feature-layer split
 * that has no split source. ProcessAsync then, for a constant buffer, may rewrite two Source
 * settings to the output area unit, copies settings from Source onto a new SplitPolygonsCursor,
 * and runs that cursor inside a long edit operation on the target feature class, awaiting its
 * execution. EditWorkState carries the target, cursor and cancel tracker into the edit callback,
 * and SplitPolygonsParameters holds the settings the operation reads.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class SplitPolygonsOperation : FeatureImporter<SplitPolygonsParameters>
  {
    /// <summary>
    /// Fails early with an argument exception when the split method is BY_FEATURE_LAYER but dyfq
    /// gives null; other split methods are not checked here.
    /// </summary>
    public SplitPolygonsOperation(SplitPolygonsParameters arcGISProFeatureTool) : base(GeometryType.Polygon, arcGISProFeatureTool)
    {
      SplitPolygonsMethod splitMethod = SingletonHolder40411.dyni(arcGISProFeatureTool);
      if (splitMethod == SplitPolygonsMethod.BY_FEATURE_LAYER)
      {
        if (SingletonHolder30412.dyfq(arcGISProFeatureTool) == null)
          throw SingletonHolder2776.CreateArgumentException(StringResourceDecoder.Decrypt("", 63742), StringResourceDecoder.Decrypt("", 61725));
      }
    }

    protected override async Task ProcessAsync(ICancelTracker cancelTracker)
    {
      EditWorkState singleThreadedWork = new EditWorkState();
      singleThreadedWork.CancelTracker = cancelTracker;
      FeatureSource splitSource = SingletonHolder30412.dyfq(Source);

      {
        // Only a CONSTANT buffer source is adjusted, and only when the split source's spatial
        // reference is not unknown.
        if (SingletonHolder40611.dynm(Source) == SplitPolygonsBufferSource.CONSTANT)
        {
          SpatialReference outputSpatialReference = InstanceHolder13312.dtgm(splitSource);
          if (!InstanceHolder05713.IsUnknown(outputSpatialReference))
          {
            Unit outputUnit = InstanceHolder05813.GetAreaUnit(outputSpatialReference);
            // Keeps dvly away from a null unit; the resulting null unit type does not equal a
            // non-null type in the comparison below, so the adjustment is skipped.
            UnitType? outputUnitType = (outputUnit == null) ? null : (UnitType?)SelfHolder3762.dvly(outputUnit);
            if (outputUnitType == SelfHolder3762.dvly(SingletonHolder40711.dyno(Source)))
            {
              // dvow runs before dynu replaces the unit, because it still needs the old unit from
              // dyno as input.
              SingletonHolder40911.dyns(Source, SelfHolder4142.dvow(SingletonHolder40811.dynq(Source), SingletonHolder40711.dyno(Source), outputUnit));
              SingletonHolder41011.dynu(Source, outputUnit);
            }
          }
        }
      }

      // The cursor is configured after the adjustment above, so it receives the rewritten values
      // from Source rather than the originals.
      SplitPolygonsCursor cursor = SingletonHolder41111.dynw(SelfHolder4532.dvrw(Source), SelfHolder456.dvsc(Source), null);
      SingletonHolder21212.dxyo(cursor, SingletonHolder41211.dyny(this));
      SingletonHolder21312.dxyq(cursor, ObjectIds);
      SingletonHolder41311.dyoa(cursor, SingletonHolder40411.dyni(Source));
      SingletonHolder41411.dyoc(cursor, splitSource);
      SingletonHolder41511.dyoe(cursor, SingletonHolder31912.dygu(Source));
      SingletonHolder41611.dyog(cursor, SingletonHolder40611.dynm(Source));
      SingletonHolder41711.dyoi(cursor, SingletonHolder40811.dynq(Source));
      SingletonHolder41911.dyom(cursor, SingletonHolder41811.dyok(Source));
      SingletonHolder42011.dyoo(cursor, SingletonHolder40711.dyno(Source));
      // The edit callback reads the cursor through this shared state, so every setting must be
      // applied before the operation executes.
      singleThreadedWork.Cursor = cursor;
      ArcGIS.Desktop.Editing.EditOperation editOperation = SingletonHolder42111.dyoq(this, StringResourceDecoder.Decrypt("", 63714));
      SingletonHolder42211.dyos(editOperation, ArcGIS.Desktop.Editing.EditOperationType.Long);
      singleThreadedWork.Target = SingletonHolder41211.dyny(this);
      SelfHolder465.dvsu(editOperation, context =>
      {
        // The same dvrq call on the target runs both before and after dvrs, bracketing the cursor
        // run with the cancel tracker.
        SelfHolder4502.dvrq(context, singleThreadedWork.Target);
        SelfHolder4512.dvrs(singleThreadedWork.Cursor, singleThreadedWork.CancelTracker, null);
        SelfHolder4502.dvrq(context, singleThreadedWork.Target);
      }
      , singleThreadedWork.Target);
      await SelfHolder467.dvsy(SelfHolder466.dvsw(editOperation), true);
    }

    /// <summary>
    /// Groups the target, cursor and cancel tracker so the edit callback closes over one object
    /// instead of three locals.
    /// </summary>
    internal sealed class EditWorkState
    {
      public FeatureClass Target;
      public SplitPolygonsCursor Cursor;
      public ICancelTracker CancelTracker;
    }
  }
  
  /// <summary>
  /// Each property reads and writes its backing field directly, with no validation.
  /// </summary>
  internal sealed class SplitPolygonsParameters : SourceDescriptor
  {
    private SplitPolygonsMethod splitMethod;
    private SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource bufferSource;
    private string description;
    private double bufferDistance;
    private Unit distanceUnit;
    public SplitPolygonsMethod SplitMethod { get => splitMethod; set => splitMethod = value; }
    public SoldeVik.TelroDor.Enums.SplitPolygonsBufferSource BufferSource { get => bufferSource; set => bufferSource = value; }
    public string Description { get => description; set => description = value; }
    public double BufferDistance { get => bufferDistance; set => bufferDistance = value; }
    public Unit DistanceUnit { get => distanceUnit; set => distanceUnit = value; }
  }
}
