/*
 * Turns a sorted stream of rows into grouped output rows written through an insert cursor.
 * ProcessRow compares each row's grouping fields with the last values seen, and a change starts a
 * new group and flushes any buffered geometries. When the shape field is not requested, rows go
 * straight to AddRow. Otherwise their object IDs and geometries are buffered, grouped by geometric
 * equality with GeometryComparer, re-read from the source table group by group and then inserted.
 * groupCount_ numbers the groups and can be written into the output at the parent's StartOffset.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    partial class ShapeRowCursor
    {
        internal class RowInserter : ProcessorContracts.RowProcessorBase
        {
            /// <summary>
            /// Sentinel stored for every grouping field before any row arrives; as a fresh private
            /// object it never equals a row value, so the first row always counts as a change.
            /// </summary>
            private static readonly object NoValue = new object();
            private readonly ShapeRowCursor parent_;
            private readonly FieldMap fieldMap_;
            /// <summary>
            /// Geometries of the current attribute group, held until the group ends or Initialize
            /// runs.
            /// </summary>
            private readonly List<ShapeRecord> geometries_ = new List<ShapeRecord>();
            /// <summary>
            /// Last values seen, keyed by source field index, and compared with each incoming row
            /// to detect the start of a new group.
            /// </summary>
            private readonly Dictionary<int, object?> valuesOfIndex_ = new Dictionary<int, object?>();
            /// <summary>
            /// Incremented for every row passed to AddRow as new, so it counts the groups started
            /// so far.
            /// </summary>
            private int groupCount_;

            public RowInserter(ShapeRowCursor parent, FieldMap fieldMap)
            {
                parent_ = parent;
                fieldMap_ = fieldMap;
                // Seeds every grouping field with NoValue; with no field indexes the dictionary
                // stays empty and SkipExisting never reports a change.
                foreach (var index in fieldMap.FieldIndexes!)
                    valuesOfIndex_[index] = NoValue;
            }

            public InsertCursor? Inserter { get; set; }

            /// <summary>
            /// Formats with thousands separators for the current culture, so 12345 becomes
            /// "Dissolve 12,345".
            /// </summary>
            protected override string DoDescription(long count) => "Dissolve " + count.ToString("N0");

            /// <summary>
            /// A change in the grouping fields marks the row as new, records its values and flushes
            /// the previous group's geometries before this row is buffered, so the buffer only ever
            /// holds one attribute group.
            /// </summary>
            protected override void ProcessRow(Row row, ICancelTracker cancelTracker)
            {
                var isNew = false;
                if (SkipExisting(row))
                {
                    isNew = true;
                    ExistingAdded(row);
                    OnEditTaskComplete();
                }
                // Without the shape field there is nothing to group geometrically, so the row is
                // written at once with its own new flag.
                if (parent_.ShapeFieldIndex < 0)
                {
                    AddRow(row, isNew);
                    return;
                }
                // The cast yields null if the field holds no Geometry, and the comparer treats
                // null as empty.
                geometries_.Add(new ShapeRecord
                {
                    ObjectId = row.GetObjectID(),
                    Geometry = (row[parent_.ShapeFieldIndex] as Geometry)!
                });
            }

            /// <summary>
            /// Pending geometries are flushed while Inserter is still open, because AddRow writes
            /// through it; only then is the cursor disposed and cleared.
            /// </summary>
            protected override void Initialize(ICancelTracker cancelTracker)
            {
                OnEditTaskComplete();
                if (Inserter != null)
                {
                    Inserter.Dispose();
                    Inserter = null;
                }
                base.Initialize(cancelTracker);
            }

            /// <summary>
            /// Splits the buffered geometries into equal-geometry groups and, for each group,
            /// searches the parent table by those object IDs and writes the rows, passing the first
            /// row returned as new. Returns at once when no shape field is requested or nothing is
            /// buffered, and clears the buffer afterwards.
            /// </summary>
            private void OnEditTaskComplete()
            {
                var shapeIndex = parent_.ShapeFieldIndex;
                if ((shapeIndex < 0) || !geometries_.Any())
                    return;
                foreach (var segments in GroupByGeometry())
                {
                    var query = new FeatureQuery
                    {
                        Source = parent_.Table,
                        Filter = new QueryFilter { ObjectIDs = segments }
                    };
                    using (var cursor = query.Search(null, out _))
                    {
                        var init = true;
                        foreach (var row in cursor.ToEnumerable())
                        {
                            // Each row is disposed right after it is written, so only one row from
                            // the search is held at a time.
                            using (row)
                                AddRow(row, init);
                            init = false;
                        }
                    }
                }
                geometries_.Clear();
            }

            /// <summary>
            /// The group is counted before HasChange is checked, so groupCount_ advances even when
            /// the row itself is not written; each written row is flushed immediately.
            /// </summary>
            private void AddRow(Row row, bool isNew)
            {
                if (isNew)
                    groupCount_++;
                if (!HasChange(isNew))
                    return;

                InitRow(row);
                if (parent_.StartOffset >= 0)
                    SetUnionAtributes(isNew);
                Inserter!.Insert(Buffer);
                Inserter.Flush();
            }

            /// <summary>
            /// Without geometry only new rows are written; with geometry every row is written
            /// except a new one when attributes are also included.
            /// </summary>
            private bool HasChange(bool isNew)
            {
                if (!parent_.IncludeGeometry)
                    return isNew;
                return !(parent_.IncludeAttributes && isNew);
            }

            /// <summary>
            /// With IsDistinct the running group number is written, for example 3 for the third
            /// group; otherwise 0 marks a group's first row and 1 any later row.
            /// </summary>
            private void SetUnionAtributes(bool isNew)
            {
                var value = parent_.IsDistinct ? groupCount_ : (isNew ? 0 : 1);
                Buffer[parent_.StartOffset] = value;
            }

            /// <summary>
            /// FieldIndexMap maps a source field index to an output position; entries with a
            /// negative position are skipped, so that source field is not copied.
            /// </summary>
            private void InitRow(Row row)
            {
                foreach (var kv in fieldMap_.FieldIndexMap!)
                {
                    if (kv.Value < 0)
                        continue;
                    var value = row[kv.Key];
                    SetValue(kv.Value, value);
                }
            }

            /// <summary>
            /// Returns true when any tracked field differs from the stored value; object.Equals
            /// treats two nulls as equal, so consecutive null values do not start a new group.
            /// </summary>
            private bool SkipExisting(Row row)
            {
                foreach (var kv in valuesOfIndex_)
                    if (!Equals(kv.Value, row[kv.Key]))
                        return true;
                return false;
            }

            /// <summary>
            /// Overwrites the stored values with this row's, making it the reference for the rows
            /// that follow.
            /// </summary>
            private void ExistingAdded(Row row)
            {
                foreach (var index in fieldMap_.FieldIndexes!)
                    valuesOfIndex_[index] = row[index];
            }

            /// <summary>
            /// GroupBy hashes with GetHashCode and confirms with Equals, yielding one object-ID
            /// array per group in order of first appearance. The parent's HasZ and HasM count as
            /// false when unset.
            /// </summary>
            private IEnumerable<long[]> GroupByGeometry()
            {
                var equalityComparer = new GeometryComparer(parent_.GeometryKind!.Value, parent_.CancelTracker!)
                {
                    XYTolerance = parent_.XYTolerance,
                    ZTolerance = parent_.ZResolution,
                    HasZ = parent_.HasZ.GetValueOrDefault(),
                    IsMeasured = parent_.HasM.GetValueOrDefault(),
                    IsSimple = parent_.IsClipped,
                    IsCurve = parent_.IsSimplified
                };
                var query = geometries_.GroupBy(g => g.Geometry, g => g, equalityComparer);
                return query.Select(group => group.Select(g => g.ObjectId).ToArray());
            }

            /// <summary>
            /// Carries the source field indexes that define a group and the source-to-output index
            /// map used by InitRow.
            /// </summary>
            public sealed class FieldMap
            {
                public IEnumerable<int>? FieldIndexes { get; set; }
                public IDictionary<int, int>? FieldIndexMap { get; set; }
            }

            /// <summary>
            /// Pairs an object ID with its geometry so rows can be re-read by ID once their group
            /// is known.
            /// </summary>
            internal sealed class ShapeRecord
            {
                public long ObjectId { get; set; }
                public Geometry Geometry { get; set; } = null!;
            }

            /// <summary>
            /// Equality used to group geometries, optionally under custom XY and Z tolerances and
            /// with Z or M values dropped before comparison.
            /// </summary>
            internal sealed class GeometryComparer : IEqualityComparer<Geometry>
            {
                private readonly GeometryType geometryType_;
                private readonly ICancelTracker cancelTracker_;
                /// <summary>
                /// Counts Equals calls so cancellation is checked only on every thousandth call.
                /// </summary>
                private int counter_;

                public GeometryComparer(GeometryType geometryType, ICancelTracker cancelTracker)
                {
                    cancelTracker_ = cancelTracker;
                    geometryType_ = geometryType;
                }
                public double? XYTolerance { get; set; }
                public double? ZTolerance { get; set; }
                public bool IsSimple { get; set; }
                public bool HasZ { get; set; }
                public bool IsCurve { get; set; }
                public bool IsMeasured { get; set; }
                /// <summary>
                /// Z is kept only when the data has Z and IsSimple is set, and M only when the data
                /// is measured and IsCurve is set.
                /// </summary>
                private bool KeepZ => HasZ && IsSimple;
                private bool KeepM => IsMeasured && IsCurve;

                public bool Equals(Geometry? a, Geometry? b)
                {
                    // The 1000th and 2000th calls give 0 here and check for cancellation.
                    var i = ++counter_ % 1000;
                    if (i == 0)
                        cancelTracker_.Check();
                    // Null counts as empty; two empty geometries are equal, and an empty one never
                    // equals a non-empty one.
                    var aEmpty = a is null || a.IsEmpty;
                    var bEmpty = b is null || b.IsEmpty;
                    if (aEmpty || bEmpty)
                        return aEmpty == bEmpty;
                    // True when the data carries Z or M that the rebuild below would strip.
                    var dropsDimensions = (HasZ && !IsSimple) || (IsMeasured && !IsCurve);
                    // With no tolerance and nothing to strip, the geometries are compared
                    // directly.
                    if (!XYTolerance.HasValue && !ZTolerance.HasValue && !dropsDimensions)
                        return a!.IsEqual(b);
                    Geometry? s = null;
                    Geometry? t = null;
                    // Tolerances are applied to a spatial reference derived from a's, which both
                    // rebuilt geometries then share, so they compare under the same settings.
                    var sr = a!.SpatialReference;
                    if (XYTolerance.HasValue)
                    {
                        sr = sr.SetTolerance(XYTolerance.Value);
                    }
                    if (ZTolerance.HasValue)
                    {
                        sr = sr.SetZTolerance(ZTolerance.Value);
                    }
                    // Each branch rebuilds both geometries with the same Z and M flags and spatial
                    // reference; other geometry types leave both results null.
                    switch (geometryType_)
                    {
                        case GeometryType.Point:
                            var pb = new MapPointBuilderEx((MapPoint)a)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            s = pb.ToGeometry();
                            pb = new MapPointBuilderEx((MapPoint)b!)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            t = pb.ToGeometry();
                            break;
                        case GeometryType.Multipoint:
                            var mpb = new MultipointBuilderEx((Multipoint)a)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            s = mpb.ToGeometry();
                            mpb = new MultipointBuilderEx((Multipoint)b!)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            t = mpb.ToGeometry();
                            break;
                        case GeometryType.Polyline:
                            var lb = new PolylineBuilderEx((Polyline)a)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            s = lb.ToGeometry();
                            lb = new PolylineBuilderEx((Polyline)b!)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            t = lb.ToGeometry();
                            break;
                        case GeometryType.Polygon:
                            var ppb = new PolygonBuilderEx((Polygon)a)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            s = ppb.ToGeometry();
                            ppb = new PolygonBuilderEx((Polygon)b!)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            t = ppb.ToGeometry();
                            break;
                        case GeometryType.Multipatch:
                            var mpb2 = new MultipatchBuilderEx((Multipatch)a)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            s = mpb2.ToGeometry();
                            mpb2 = new MultipatchBuilderEx((Multipatch)b!)
                            {
                                HasZ = KeepZ,
                                HasM = KeepM,
                                SpatialReference = sr
                            };
                            t = mpb2.ToGeometry();
                            break;
                        default: break;
                    }
                    // Compares the rebuilt geometries spatially with GeometryEngine.
                    return GeometryEngine.Instance.Equals(s, t);
                }

                /// <summary>
                /// Under tolerance or dimension stripping, near-equal geometries can have different
                /// extents, so every geometry gets hash 0 and Equals alone decides, at the cost of
                /// pairwise comparisons. Otherwise equal geometries share an extent: XMin 10.7,
                /// XMax 20.2, YMin 5.9 and YMax 8.1 truncate to 10, 20, 5 and 8 and hash to
                /// 8^5^20^10 = 19.
                /// </summary>
                public int GetHashCode(Geometry a)
                {
                    if (XYTolerance.HasValue || ZTolerance.HasValue || (HasZ && !IsSimple) || (IsMeasured && !IsCurve))
                        return 0;
                    var e = a.Extent;
                    return (int)e.YMax
                        ^ (int)e.YMin
                        ^ (int)e.XMax
                        ^ (int)e.XMin;
                }
            }
        }
    }
}
