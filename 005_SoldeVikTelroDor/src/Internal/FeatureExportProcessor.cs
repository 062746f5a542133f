/*
 * Copies rows from a source table into an output insert cursor, handling rows in runs that share
 * the same values in every requested non-shape field. OpenCursor sorts by those fields first, so
 * each run arrives as one contiguous block. CreateResultSet then builds a FeatureRowWriter, which
 * is given a map from source fields to output positions and the indexes of the run fields. When
 * the shape field is among FieldNames, the writer holds each run's object IDs and geometries until
 * the run ends. It then splits them into sets of equal geometry with GeometryComparer, re-reads
 * each set by object ID and writes it, optionally marking the first row of each set. CloseWriter
 * flushes the last run before it disposes the output cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
  internal sealed class FeatureExportProcessor
    : FeatureCursorBase<FeatureRecord>
  {

    public    FeatureExportProcessor   (SourceTable table,
                                        bool recycling,
                                        QueryFilter filter)
      : base (table, recycling, filter)
    {
    }

    public ICancelTracker CancelTracker { get; set; }

    public List<int> ObjectIds { get; set; }

    public IEnumerable<string> FieldNames { get; set; }

    public IList<SortField> SortFields { get; set; }

    /// <summary>
    /// When zero or more, BuildFieldMap uses this as the output position for any OID source field,
    /// instead of that field's position in ObjectIds.
    /// </summary>
    public int BatchSize { get; set; }

    /// <summary>
    /// When zero or more, this is the output buffer position that SetGroupValue fills on every
    /// written row; a negative value leaves that column untouched.
    /// </summary>
    public int RowLimit { get; set; }

    /// <summary>
    /// When set, ShouldWrite keeps only the first row of each equal-geometry set.
    /// </summary>
    public bool IncludeGeometry { get; set; }

    /// <summary>
    /// When set and IncludeGeometry is not, the first row of each set is dropped and the rest are
    /// written.
    /// </summary>
    public bool SkipDuplicates { get; set; }

    public bool ExcludeEmpty { get; set; }

    public double? MinimumTolerance { get; set; }

    public double? MaximumTolerance { get; set; }

    public Units OutputUnits { get; set; }

    public bool? HasZ { get; set; }

    public bool? ZEnabled { get; set; }

    public bool HasFilter { get; set; }

    public bool IgnoreNulls { get; set; }

    public GeometryType? GeometryKind { get; set; }

    private string ShapeFieldName
    {
      get
      {
        var featureClass = Table as FeatureClassDefinition;
        if (featureClass == null)
        {
          return null;
        }
        return featureClass.ShapeField;
      }
    }

    /// <summary>
    /// Returns -1 when the shape field was not requested, which turns off geometry grouping so rows
    /// are written as they arrive.
    /// </summary>
    private int ShapeFieldIndex
    {
      get
      {
        if (!FieldNames.Contains (ShapeFieldName))
        {
          return -1;
        }
        return Table.FindField (ShapeFieldName);
      }
    }

    private IEnumerable<string> GroupFieldNames
    {
      get
      {
        return FieldNames.Where (IsNotShapeField);
      }
    }

    /// <summary>
    /// The run fields come first, each ascending, so that rows with equal values are adjacent;
    /// HasGroupChanged only compares a row with the previous run, so unsorted input would split one
    /// run into many. Caller sort fields follow, minus any already listed, matched
    /// case-insensitively.
    /// </summary>
    private IEnumerable<SortField> EffectiveSortFields
    {
      get
      {
        IEnumerable<SortField> groupSorts = GroupFieldNames.Select (name =>
        {
          var sortField = new SortField();
          sortField.FieldName = name;
          sortField.SortOrder = SoldeVik.TelroDor.Enums.SortOrder.ASCENDING;
          return sortField;
        });
        IEnumerable<SortField> otherSorts = SortFields.Where (IsNotGroupField);
        return groupSorts.Concat (otherSorts);
      }
    }

    /// <summary>
    /// The output cursor is opened here, and FeatureRowWriter.CloseWriter disposes it. FieldIds is
    /// a deferred query, so FindField runs again on each enumeration.
    /// </summary>
    protected override CursorResult CreateResultSet (RowCursor cursor)
    {
      var plan = new FeatureRowWriter.ExportPlan();
      plan.FieldMap = BuildFieldMap();
      plan.FieldIds = GroupFieldNames.Select (new Func<string, int> (Table.FindField));
      var writer = new FeatureRowWriter (this, plan);
      writer.WriteCursor = Output.Open();
      return writer;
    }

    protected override RowCursor OpenCursor (ICancelTracker cancelTracker,
                                             out long count)
    {
      CancelTracker = cancelTracker;
      // OrderBy must be set before the base opens the cursor so that the sort takes effect.
      OrderBy = EffectiveSortFields.ToList();
      return base.OpenCursor (cancelTracker, out count);
    }

    /// <summary>
    /// Maps each source field index in ObjectIds to its output position. Negative entries are
    /// skipped, and a repeated index keeps its last position. Example: ObjectIds [3, -1, 5], where
    /// field 5 is the OID and BatchSize is 7, gives {3:0, 5:7}.
    /// </summary>
    private IDictionary<int, int> BuildFieldMap()
    {
      var fieldMap = new Dictionary<int, int>();
      SourceTable table = Table;

      for (int i = 0; i < ObjectIds.Count; i++)
      {
        int fieldIndex = ObjectIds[i];
        if (fieldIndex < 0)
        {
          continue;
        }

        if (table.GetField (fieldIndex).FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.OID
            && BatchSize >= 0)
        {
          fieldMap[fieldIndex] = BatchSize;
        }
        else
        {
          fieldMap[fieldIndex] = i;
        }
      }

      return fieldMap;
    }

    private bool IsNotShapeField (string fieldName)
    {
      return fieldName != ShapeFieldName;
    }

    private bool IsNotGroupField (SortField sortField)
    {
      return !GroupFieldNames.Contains (sortField.FieldName, StringComparer.OrdinalIgnoreCase);
    }

    internal class FeatureRowWriter : WriterBase
    {
      private readonly FeatureExportProcessor _owner;
      private readonly ExportPlan _plan;
      private readonly List<GeometryRecord> _records = new List<GeometryRecord>();
      /// <summary>
      /// Holds the current run's value for each run field index. It starts as null for every index,
      /// so a first row whose run fields are all null is not detected as a change.
      /// </summary>
      private readonly Dictionary<int, object> _groupValues;
      /// <summary>
      /// Incremented once for each first row, whether or not that row is written, so SetGroupValue
      /// can number the sets.
      /// </summary>
      private int _groupNumber;

      public FeatureRowWriter (FeatureExportProcessor owner, ExportPlan plan)
      {
        _owner = owner;
        _plan = plan;
        _groupValues = plan.FieldIds.ToDictionary (index => index, index => (object) null);
      }

      public InsertCursor WriteCursor { get; set; }

      protected override string DoDescription (long processed)
      {
        return string.Format (Properties.Resources.ProcessedFeatures, processed);
      }

      /// <summary>
      /// A change of run flushes the records buffered for the previous run before the new run
      /// starts. With no run fields, no change is ever detected, and every record waits for
      /// CloseWriter.
      /// </summary>
      protected override void ProcessRow (Row row, ICancelTracker cancelTracker)
      {
        bool isFirst = false;
        if (HasGroupChanged (row))
        {
          isFirst = true;
          StoreGroupValues (row);
          Flush();
        }

        // Without a shape field, a row is written at once, and isFirst marks only the first row of
        // each run.
        if (_owner.ShapeFieldIndex < 0)
        {
          WriteRow (row, isFirst);
          return;
        }

        var geometry = row[_owner.ShapeFieldIndex] as Geometry;
        var record = new GeometryRecord();
        record.ObjectId = row.GetObjectID();
        record.Geometry = geometry;
        _records.Add (record);
      }

      /// <summary>
      /// Flushing must come before the output cursor is disposed, or the last run's buffered rows
      /// would never be written.
      /// </summary>
      protected override void CloseWriter (ICancelTracker cancelTracker)
      {
        Flush();
        InsertCursor cursor = WriteCursor;
        if (cursor != null)
        {
          WriteCursor.Dispose();
          WriteCursor = null;
        }
        base.CloseWriter (cancelTracker);
      }

      /// <summary>
      /// Each set of equal geometries is re-read from the source by its object IDs. Only the first
      /// row returned for a set counts as the first, and WriteRow uses that flag. The buffer is
      /// cleared at the end so the next run starts empty.
      /// </summary>
      private void Flush()
      {
        long count;
        if (_owner.ShapeFieldIndex < 0 || !_records.Any())
        {
          return;
        }

        foreach (long[] objectIds in GroupByGeometry())
        {
          var query = new TableQuery();
          query.Source = _owner.Source;
          var filter = new QueryFilter();
          filter.ObjectIDs = objectIds;
          query.Filter = filter;

          using (RowCursor cursor = query.Search (null, out count))
          {
            bool isFirst = true;
            foreach (Row row in cursor.ToRows())
            {
              using (row)
              {
                WriteRow (row, isFirst);
              }
              isFirst = false;
            }
          }
        }

        _records.Clear();
      }

      /// <summary>
      /// The counter moves on first rows even when ShouldWrite then skips the row. Each inserted
      /// row is flushed at once.
      /// </summary>
      private void WriteRow (Row row, bool isFirst)
      {
        if (isFirst)
        {
          _groupNumber++;
        }

        if (!ShouldWrite (isFirst))
        {
          return;
        }

        CopyValues (row);
        if (_owner.RowLimit >= 0)
        {
          SetGroupValue (isFirst);
        }

        WriteCursor.Insert (Buffer);
        WriteCursor.Flush();
      }

      /// <summary>
      /// There are three cases. With IncludeGeometry, only first rows are written. With
      /// SkipDuplicates alone, only non-first rows are written. Otherwise every row is written.
      /// </summary>
      private bool ShouldWrite (bool isFirst)
      {
        if (_owner.IncludeGeometry)
        {
          return isFirst;
        }

        if (_owner.SkipDuplicates & isFirst)
        {
          return false;
        }
        return true;
      }

      /// <summary>
      /// With ExcludeEmpty the value is the running set number. Otherwise it is 0 for a first row
      /// and 1 for the rest, so a set of three rows gives 0, 1, 1.
      /// </summary>
      private void SetGroupValue (bool isFirst)
      {
        int value = _owner.ExcludeEmpty
          ? _groupNumber
          : (!isFirst ? 1 : 0);
        Buffer[_owner.RowLimit] = value;
      }

      /// <summary>
      /// Copies each mapped source value into its output position with SetValue; negative keys are
      /// skipped.
      /// </summary>
      private void CopyValues (Row row)
      {
        foreach (KeyValuePair<int, int> pair in _plan.FieldMap)
        {
          if (pair.Key < 0)
          {
            continue;
          }

          object value = row[pair.Key];
          SetValue (pair.Value, value);
        }
      }

      /// <summary>
      /// Uses object Equals on the stored and current values, so two nulls match, and boxed values
      /// match only when both type and value match.
      /// </summary>
      private bool HasGroupChanged (Row row)
      {
        foreach (KeyValuePair<int, object> pair in _groupValues)
        {
          if (!Equals (pair.Value, row[pair.Key]))
          {
            return true;
          }
        }
        return false;
      }

      private void StoreGroupValues (Row row)
      {
        foreach (int index in _plan.FieldIds)
        {
          _groupValues[index] = row[index];
        }
      }

      /// <summary>
      /// GroupBy keeps the order in which each geometry first appears and returns one object ID
      /// array per set.
      /// </summary>
      private IEnumerable<long[]> GroupByGeometry()
      {
        GeometryType? geometryType = _owner.GeometryKind;
        var comparer = new GeometryComparer (geometryType.Value, _owner.CancelTracker)
        {
          XyTolerance = _owner.MinimumTolerance,
          ZTolerance = _owner.MaximumTolerance,
          HasMeasures = _owner.ZEnabled.GetValueOrDefault(),
          HasZ = _owner.HasZ.GetValueOrDefault(),
          IgnoreOrder = _owner.HasFilter,
          IgnoreStart = _owner.IgnoreNulls
        };

        return _records
          .GroupBy (record => record.Geometry, record => record, comparer)
          .Select (group => group.Select (record => record.ObjectId).ToArray());
      }

      public sealed class ExportPlan
      {
        public IEnumerable<int> FieldIds { get; set; }

        public IDictionary<int, int> FieldMap { get; set; }
      }

      internal sealed class GeometryRecord
      {
        public long ObjectId { get; set; }

        public Geometry Geometry { get; set; }
      }

      internal sealed class GeometryComparer : IEqualityComparer<Geometry>
      {
        private readonly GeometryType _geometryType;
        private readonly ICancelTracker _cancelTracker;
        private int _comparisons;

        public    GeometryComparer   (GeometryType geometryType,
                                      ICancelTracker cancelTracker)
        {
          _cancelTracker = cancelTracker;
          _geometryType = geometryType;
        }

        public double? XyTolerance { get; set; }

        public double? ZTolerance { get; set; }

        public bool HasMeasures { get; set; }

        public bool HasZ { get; set; }

        public bool IgnoreOrder { get; set; }

        public bool IgnoreStart { get; set; }

        /// <summary>
        /// M values survive the rebuild in Equals only when both HasMeasures and IgnoreOrder are
        /// set; the same rule holds for Z with HasZ and IgnoreStart.
        /// </summary>
        private bool CompareMeasures => HasMeasures && IgnoreOrder;

        private bool CompareZ => HasZ && IgnoreStart;

        /// <summary>
        /// Every 1000th call checks for cancellation, because GroupBy can make many comparisons. A
        /// null or empty geometry equals only another null or empty one. With no tolerance and
        /// nothing to strip, the exact IsEqual is used. Otherwise both geometries are rebuilt with
        /// the spatial reference of a, plus any tolerances, and with the chosen Z and M flags, then
        /// compared with GeometryEngine.
        /// </summary>
        public bool Equals (Geometry a, Geometry b)
        {
          Geometry first;
          Geometry second = null;

          _comparisons++;
          if (_comparisons % 1000 == 0)
          {
            _cancelTracker.ThrowIfCancelled();
          }

          bool firstEmpty = a is null || a.IsEmpty;
          bool secondEmpty = b is null || b.IsEmpty;
          if (firstEmpty | secondEmpty)
          {
            return firstEmpty == secondEmpty;
          }

          // Stripping applies when a dimension is present but its flag pair does not keep it, so
          // CompareMeasures or CompareZ is false.
          bool stripDimensions = (HasMeasures && !IgnoreOrder)
                                 || (HasZ && !IgnoreStart);
          bool hasTolerance = XyTolerance.HasValue || ZTolerance.HasValue;
          if (!hasTolerance && !stripDimensions)
          {
            return a.IsEqual (b);
          }

          first = null;
          SpatialReference spatialReference = a.SpatialReference;
          if (XyTolerance.HasValue)
          {
            spatialReference = spatialReference.WithXYTolerance (XyTolerance.Value);
          }
          if (ZTolerance.HasValue)
          {
            spatialReference = spatialReference.WithZTolerance (ZTolerance.Value);
          }

          switch (_geometryType)
          {
            case GeometryType.Point:
            {
              var firstBuilder = new MapPointBuilderEx ((MapPoint) a)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              first = firstBuilder.ToGeometry();
              var secondBuilder = new MapPointBuilderEx ((MapPoint) b)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              second = secondBuilder.ToGeometry();
              break;
            }
            case GeometryType.Multipoint:
            {
              var firstBuilder = new MultipointBuilderEx ((Multipoint) a)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              first = firstBuilder.ToGeometry();
              var secondBuilder = new MultipointBuilderEx ((Multipoint) b)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              second = secondBuilder.ToGeometry();
              break;
            }
            case GeometryType.Polyline:
            {
              var firstBuilder = new PolylineBuilderEx ((Polyline) a)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              first = firstBuilder.ToGeometry();
              var secondBuilder = new PolylineBuilderEx ((Polyline) b)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              second = secondBuilder.ToGeometry();
              break;
            }
            case GeometryType.Polygon:
            {
              var firstBuilder = new PolygonBuilderEx ((Polygon) a)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              first = firstBuilder.ToGeometry();
              var secondBuilder = new PolygonBuilderEx ((Polygon) b)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              second = secondBuilder.ToGeometry();
              break;
            }
            case GeometryType.Multipatch:
            {
              var firstBuilder = new MultipatchBuilderEx ((Multipatch) a)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              first = firstBuilder.ToGeometry();
              var secondBuilder = new MultipatchBuilderEx ((Multipatch) b)
              {
                HasM = CompareMeasures,
                HasZ = CompareZ,
                SpatialReference = spatialReference
              };
              second = secondBuilder.ToGeometry();
              break;
            }
          }

          return GeometryEngine.Instance.Equals (first, second);
        }

        /// <summary>
        /// When Equals relies on tolerance or stripping, every geometry hashes to 0. Near-equal
        /// shapes can have extents that truncate to different integers, so any other hash could
        /// keep them out of the same set. The cost is that GroupBy must call Equals against every
        /// existing set. Otherwise the truncated extent coordinates are XORed; for example, extent
        /// (10.9, 20.2, 15.0, 25.7) gives 10^20^15^25 = 8.
        /// </summary>
        public int GetHashCode (Geometry geometry)
        {
          if (XyTolerance.HasValue || ZTolerance.HasValue
              || (HasMeasures && !IgnoreOrder) || (HasZ && !IgnoreStart))
          {
            return 0;
          }
          Envelope extent = geometry.Extent;
          return (int) extent.XMin ^ (int) extent.YMin ^ (int) extent.XMax ^ (int) extent.YMax;
        }
      }
    }
  }
}
