/*
 * Splits the polyline features of an input layer into pieces and writes each piece as an output
 * feature that carries the source row's attributes. The converter holds the settings from the GUI,
 * and four nested operators read them to split lines in different ways: against other lines of the
 * same layer, against features of a second layer, at points of a point layer, or through pieces
 * supplied by a Geoprocessor. Each operator's PreprocessRow computes the pieces for one row and
 * stores them. ProcessRow then emits one stored piece per call and returns false once none are
 * left. So for each row, PreprocessRow must run first, and ProcessRow is then called until it
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Tools.DataConverters;

namespace SoldeVik.TelroDor.Tools.SplitPolylines
{
    /// <summary>
    /// Holds the splitting settings for one run; the nested operators take an instance and read the
    /// layer, tolerance and selection properties from it while they process rows.
    /// </summary>
    public class SplitPolylinesConverter : DecomposeConverter
    {
        #region Constructor
        /// <summary>
        /// Only the input layer, its selection flag and its filter go to the base; every splitting
        /// setting is assigned afterwards through the properties below.
        /// </summary>
        public SplitPolylinesConverter(FeatureLayer inputLayer, bool useSelection, QueryFilter filter) 
            : base(inputLayer, useSelection, filter) { }
        #endregion

        #region Stored variables
        // from the GUI
        private SplitPolylineMethod _splitMethod;
        /// <summary>
        /// Distance value kept with the method setting from the GUI.
        /// </summary>
        private double _interval;
        /// <summary>
        /// Number of segments kept with the method setting from the GUI.
        /// </summary>
        private int _segmentCount;

        // point tolerance settings
        private bool _pointLayerTolerance;
        /// <summary>
        /// XY tolerance, in the units of the input layer's spatial reference, that
        /// PointLayerSplitConverterOper applies when UseTolerance is true.
        /// </summary>
        private double _pointTolerance;

        // advanced options
        private bool _useSelection;

        // intersecting layer
        private FeatureLayer _splitLayer;
        /// <summary>
        /// When true, the split layer is queried only through its selection rather than through all
        /// of its features.
        /// </summary>
        private bool _useSplitLayerSelection;
        #endregion

        #region Converter Specific Properties
        public SplitPolylineMethod SplitMethod
        {
            get { return _splitMethod; }
            set { _splitMethod = value; }
        }

        public double Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public int SegCount
        {
            get { return _segmentCount; }
            set { _segmentCount = value; }
        }


        // point tolerance
        public bool UseTolerance
        {
            // Backs _pointLayerTolerance; when false, the point operator leaves its target
            // reference unset and searches with the line exactly as stored.
            get { return _pointLayerTolerance; }
            set { _pointLayerTolerance = value; }
        }

        public double PointTolerance
        {
            get { return _pointTolerance; }
            set { _pointTolerance = value; }
        }

        // advanced options
        public bool UseSelection
        {
            get { return _useSelection; }
            set { _useSelection = value; }
        }

        /// <summary>
        /// Read by OtherLayerSplitConverterOper and PointLayerSplitConverterOper for the shape
        /// field name and the cursor, so it must be assigned before those operators preprocess any
        /// row.
        /// </summary>
        public FeatureLayer SplitLayer
        {
            get { return _splitLayer; }
            set { _splitLayer = value; }
        }

        public bool UseSplitLayerSelection
        {
            get { return _useSplitLayerSelection; }
            set { _useSplitLayerSelection = value; }
        }
        #endregion

        #region Inner Classes
        // inner class for splitting lines where they intersect other lines of the same layer
        public class IntersectSplitConverterOper : DecomposeOperator
        {

            #region Protected Constructor
            /// <summary>
            /// The converter that owns the settings and the field map used when attributes are
            /// copied.
            /// </summary>
            protected SplitPolylinesConverter _pscConverter;
            /// <summary>
            /// Pieces of the current row; ProcessRow pops them, so they come out in the reverse of
            /// the order they were pushed.
            /// </summary>
            protected Stack<Geometry> _geometries;

            public IntersectSplitConverterOper(SplitPolylinesConverter psc) : base(psc)
            {
                _pscConverter = psc;
                _geometries = new Stack<Geometry>();
            }
            #endregion

            #region Protected Override Methods
            /// <summary>
            /// Splits the row's line wherever it meets other features of the same input layer,
            /// using each of those features as a cut in turn, and stores the pieces for ProcessRow.
            /// </summary>
            protected override void PreprocessRow(Row row, ICancelTracker tracker)
            {
                // The row's table is treated as a feature class so its definition can supply the
                // object ID and shape field names that the query needs.
                var polylineClass = row.GetTable() as FeatureClass;
                var polyline = ((Feature)row).GetShape();

                string oidFieldName;
                string shapeFieldName;

                using (var definition = polylineClass.GetDefinition())
                {
                    oidFieldName = definition.GetObjectIDField();
                    shapeFieldName = definition.GetShapeField();
                }

                // The where clause keeps the row from matching itself and being cut along its own
                // shape; for example, with an ID field named OBJECTID and row 42 it reads
                // "OBJECTID <> 42". Only the shape field is fetched, because only geometry is
                // used.
                var intersectQuery = ((Func<SpatialQueryFilter>)(() =>
                {
                    var searchQuery = new SpatialQueryFilter
                    {
                        FilterGeometry = polyline.Clone(),
                        SpatialRelationship = SpatialRelationship.Intersects,
                        SubFields = shapeFieldName,
                        WhereClause = $"{oidFieldName} <> {row.GetObjectID()}"
                    };

                    return searchQuery;
                }))(); // need to have this immediately invoke

                // pass in layer (selection), filter, and shape field
                var factory = new SelectionInputCursorCreator()
                    .SetLayer(_pscConverter.InputLayer)
                    .SetFilter(intersectQuery)
                    .SetUseSelection(_pscConverter.UseInputSelection);

                // get cursor
                Stack<Geometry> intersectingLines = new Stack<Geometry>();
                // Seeds the working stack with the row's parts, each as its own single-part
                // polyline, so a multipart line is split part by part.
                PopulateStack(intersectingLines, polyline);
                using RowCursor cursor = factory.GetCursor(tracker, out int _);
                // Each intersecting feature acts as one cut, and the stack is replaced by the
                // result. Later cuts therefore work on the pieces that earlier cuts produced.
                while (cursor.MoveNext())
                {
                    Feature current = cursor.Current as Feature;

                    Polyline line = (Polyline)current.GetShape();

                    Stack<Geometry> cuts = new Stack<Geometry>();
                    cuts.Push(line);

                    intersectingLines = SplitStack(cuts, intersectingLines);
                }

                // Replaces the previous row's stack outright, so pieces from different rows are
                // never mixed.
                _geometries = intersectingLines;
            }

            /// <summary>
            /// Writes one stored piece with the row's attributes mapped through the converter's
            /// field map. Returning false tells the caller that this row has no pieces left.
            /// </summary>
            protected override bool ProcessRow(Row row, ICancelTracker tracker)
            {
                if (_geometries.Count > 0)
                {
                    Geometry line = _geometries.Pop();

                    WriteGeometry(line);
                    CopyAttributes(_pscConverter.FieldMap, row);

                    return true;
                }

                return false;
            }

            protected override void PostprocessRow(Row row, ICancelTracker tracker)
            {
                
            }
            #endregion

            #region Protected Helpers
            /// <summary>
            /// Returns the feature's shape after SafeSimplify(false), without breaking it into
            /// parts.
            /// </summary>
            protected Geometry GetInputGeometry(Feature feature)
            {
                Geometry geometry = (Geometry)feature.GetShape();

                Geometry safeSelfIntersection = geometry.SafeSimplify(false);

                return safeSelfIntersection;
            }

            // adds each part of a multipart geometry to the stack as its own polyline
            internal void PopulateStack(Stack<Geometry> geometries, Geometry geometry)
            {
                // The geometry is simplified before its parts are counted. A single-part result is
                // pushed as it stands, while a line with two parts yields two pushes, each a
                // one-part polyline.
                Multipart multipart = geometry.SafeSimplify(true) as Multipart;

                if (multipart.PartCount > 1)
                {
                    for (int i = 0; i < multipart.PartCount; i++)
                    {
                        // Each part is rebuilt in the source's spatial reference, with the
                        // source's Z and M awareness, so the pieces keep their coordinates and
                        // measures.
                        PolylineBuilder builder = new PolylineBuilder(multipart.SpatialReference);
                        builder.HasZ = geometry.HasZ;
                        builder.HasM = geometry.HasM;
                        builder.AddPart(multipart.Parts[i]);

                        Polyline part = builder.ToGeometry();

                        // Every rebuilt part is simplified again before it is pushed.
                        part = part.SafeSimplify(true);

                        geometries.Push(part);
                    }
                }
                else
                {
                    geometries.Push(multipart);
                }
            }

            /// <summary>
            /// Splits every geometry in the stack by each of the cuts in turn
            /// </summary>
            /// <returns>the split geometries</returns>
            protected Stack<Geometry> SplitStack(Stack<Geometry> cuts, Stack<Geometry> geometries)
            {
                // Collects the results of the current cut; after each cut it becomes the working
                // stack and a fresh empty stack replaces it.
                Stack<Geometry> splitGeometries = new Stack<Geometry>();

                while (cuts.Count != 0)
                {
                    Geometry cut_geom = cuts.Pop();
                    // A cut that is not a polyline, such as a polygon, is replaced by its
                    // boundary. A cut that still has no polyline form is skipped.
                    Polyline cut = cut_geom as Polyline;

                    if (cut == null)
                    {
                        cut = GeometryEngine.Instance.Boundary(cut_geom) as Polyline;
                    }
                    if (cut == null)
                    {
                        continue;
                    }

                    if (geometries.Count > 0)
                    {
                        // The cut is projected into the spatial reference of the top geometry so
                        // that Cut compares both shapes in the same coordinates.
                        cut = GeometryEngine.Instance.Project(cut, geometries.Peek().SpatialReference) as Polyline;
                    }

                    cut = GeometryEngine.Instance.SimplifyPolyline(cut, SimplifyType.Planar, false);

                    while (geometries.Count != 0)
                    {
                        Geometry geom = null;
                        Geometry noncut = null;
                        // The target is only peeked here and is popped at the end of the loop, so
                        // the unmodified original can still be pushed when the cut does not affect
                        // it.
                        var target = geometries.Peek() as Polyline;

                        target = GeometryEngine.Instance.SimplifyPolyline(target, SimplifyType.Planar, false);

                        try
                        {
                            // Only the first two results of Cut become the pair of pieces.
                            var geometry_split = GeometryEngine.Instance.Cut(target, cut).ToArray();
                            geom = geometry_split.Length != 0 ? geometry_split[0] : null;
                            noncut = geometry_split.Length > 1 ? geometry_split[1] : null;
                        }
                        catch
                        {
                            // When Cut throws, the stretch the cut overlaps becomes the first
                            // piece and the rest of the line becomes the second. If this also
                            // throws, or the overlap is not a polyline, both pieces stay null.
                            try
                            {
                                // the cut overlaps the line, so split off the overlapping part
                                Geometry overlap = GeometryEngine.Instance.Intersection(target, cut, GeometryDimension.esriGeometry1Dimension);
                                if (overlap is Polyline overlapLine)
                                {
                                    Geometry rest = GeometryEngine.Instance.Difference(target, overlap);
                                    geom = overlapLine;
                                    noncut = rest;
                                }
                            }
                            catch
                            {
                                // the line stays unsplit
                            }
                        }

                        bool valid = true;

                        bool hasFirst = geom != null && !geom.IsEmpty;
                        bool hasSecond = noncut != null && !noncut.IsEmpty;

                        // When only one side is non-empty, the cut did not divide the line, so the
                        // target is pushed back as its parts. Clearing valid stops it from being
                        // pushed a second time below.
                        if (hasFirst ^ hasSecond)
                        {
                            PopulateStack(splitGeometries, target.Clone());
                            valid = false;
                        }
                        else if (hasFirst && hasSecond)
                        {
                            var lineinputed = target.Length;
                            var linesplit_2 = ((Polyline)noncut).Length;
                            var linesplit = ((Polyline)geom).Length;
                            var linesplit_total = linesplit_2 + linesplit;

                            // the pieces lost part of the line, give the gap back to the piece it touches
                            if (Math.Abs((lineinputed - linesplit_total) / lineinputed) > .05)
                            {
                                var splline_holder = GeometryEngine.Instance.Union(geom, noncut);
                                var gap = GeometryEngine.Instance.Difference(target, splline_holder);

                                if (GeometryEngine.Instance.Touches(gap, geom))
                                {
                                    geom = GeometryEngine.Instance.Union(gap, geom);
                                }
                                else if (GeometryEngine.Instance.Touches(gap, noncut))
                                {
                                    noncut = GeometryEngine.Instance.Union(gap, noncut);
                                }
                            }

                            // Both pieces are split into their parts and go to the result stack,
                            // where any remaining cuts act on them.
                            PopulateStack(splitGeometries, geom);
                            PopulateStack(splitGeometries, noncut);

                            valid = false;
                        }

                        // Reached only when neither piece exists, meaning the cut missed this
                        // line, so the original is kept unchanged.
                        if (valid)
                        {
                            splitGeometries.Push(geometries.Peek());
                        }

                        // Pops the target now that its outcome has been recorded.
                        geometries.Pop();
                    }

                    geometries = splitGeometries;
                    splitGeometries = new Stack<Geometry>();
                }

                // If no cuts were given, the input stack comes back untouched.
                return geometries;
            }
            #endregion
        }

        /// <summary>
        /// Applies the same cut-and-stack splitting, but takes its cuts from SplitLayer, honoring
        /// that layer's selection flag. Because the cuts come from another layer, no where clause
        /// is needed to exclude the row itself.
        /// </summary>
        public class OtherLayerSplitConverterOper : IntersectSplitConverterOper
        {
            #region Public Constructor
            public OtherLayerSplitConverterOper(SplitPolylinesConverter psc) : base(psc) { }
            #endregion

            #region Public Override Methods
            protected override void PreprocessRow(Row row, ICancelTracker tracker)
            {
                var feature = row as Feature;

                // A row that is not a feature produces no new pieces.
                if (feature == null)
                {
                    return;
                }

                Geometry splittingLine = feature.GetShape();

                // The shape field of the split layer is the only field requested from it.
                string shapeField = _pscConverter.SplitLayer.GetShapeFieldName();

                var intersectQuery = ((Func<SpatialQueryFilter>)(() => {
                    var searchQuery = new SpatialQueryFilter
                    {
                        FilterGeometry = splittingLine,
                        SpatialRelationship = SpatialRelationship.Intersects,
                        SubFields = shapeField
                    };

                    return searchQuery;
                }))(); // need to have this immediately invoke

                // pass in layer (selection), filter, and shape field
                var factory = new SelectionInputCursorCreator()
                    .SetLayer(_pscConverter.SplitLayer)
                    .SetUseSelection(_pscConverter.UseSplitLayerSelection)
                    .SetFilter(intersectQuery); 

                // get cursor
                Stack<Geometry> intersectingLines = new Stack<Geometry>();
                PopulateStack(intersectingLines, splittingLine);
                using RowCursor cursor = factory.GetCursor(tracker, out int _);
                while (cursor.MoveNext())
                {
                    var current = cursor.Current as Feature;

                    Stack<Geometry> cuts = new Stack<Geometry>();
                    // Each feature's whole shape is pushed as one cut; SplitStack turns a polygon
                    // into its outline before cutting.
                    cuts.Push(current.GetShape());

                    intersectingLines = SplitStack(cuts, intersectingLines);
                }

                _geometries = intersectingLines;
            }
            #endregion
        }

        // inner class for splitting along points
        public class PointLayerSplitConverterOper : IntersectSplitConverterOper
        {
            #region Private Variables
            /// <summary>
            /// The input layer's spatial reference with its XY tolerance replaced by
            /// PointTolerance. It stays null when UseTolerance is false or the input reference is
            /// unavailable.
            /// </summary>
            private readonly SpatialReference _targetReference;
            /// <summary>
            /// PointTolerance converted by ConvertUnit from the reference's linear unit to meters.
            /// It is set only for non-geographic references whose unit is linear.
            /// </summary>
            private readonly double? _targetTolerance;
            #endregion
            #region Public Constructor
            public PointLayerSplitConverterOper(SplitPolylinesConverter psc) : base(psc)
            {

                FeatureLayer inputLayer = _pscConverter.InputLayer as FeatureLayer;

                SpatialReference inputSref = inputLayer?.GetSpatialReference();
                // With no reference or with tolerance switched off, both fields stay null and rows
                // are searched using their stored shapes.
                if (inputSref == null || !_pscConverter.UseTolerance)
                {
                    return;
                }

                // construct a tolerance against the input layer. 
                var newSrefBuilder = new SpatialReferenceBuilder(inputSref)
                {
                    XYTolerance = _pscConverter.PointTolerance
                };

                _targetReference = newSrefBuilder.ToSpatialReference();

                // Geographic references skip the unit conversion, which leaves _targetTolerance
                // null and turns off densifying.
                if (!_targetReference.IsGeographic)
                {
                    // this segment of code is built off extracting the unit value from an SRef
                    Unit horizontalUnit = _targetReference.Unit;
                    if (horizontalUnit is null)
                    {
                        return;
                    }

                    if (horizontalUnit.UnitType == UnitType.Linear)
                    {
                        _targetTolerance = _pscConverter.PointTolerance.ConvertUnit(horizontalUnit, LinearUnit.Meters);
                    }

                }
            }
            #endregion

            #region Public Override Methods
            /// <summary>
            /// Finds the split-layer points that touch the row's line, measures how far along the
            /// line each one lies, splits the line at those distances, and groups the resulting
            /// segments into pieces for ProcessRow.
            /// </summary>
            protected override void PreprocessRow(Row inputRow, ICancelTracker tracker)
            {
                Feature feature = inputRow as Feature;

                if (feature == null)
                {
                    return; // this means it wasn't good data
                }

                Polyline splittingLine = feature.GetShape() as Polyline;

                if (splittingLine == null)
                {
                    return;
                }

                // A clone is used so that projecting and densifying the search shape never alter
                // splittingLine, which is still needed for measuring distances and building
                // pieces.
                Geometry searchGeometry = splittingLine.Clone();

                if (_targetReference != null)
                {
                    // Projecting into the tolerance reference makes the intersect query use
                    // PointTolerance. Densify then adds vertices no farther apart than the
                    // tolerance value.
                    searchGeometry = GeometryEngine.Instance.Project(searchGeometry, _targetReference) as Polyline;

                    if (_targetTolerance.HasValue)
                    {
                        searchGeometry = GeometryEngine.Instance.Densify(searchGeometry, _targetTolerance.Value) as Polyline;
                    }
                }

                string shapeField = _pscConverter.SplitLayer.GetShapeFieldName();

                SpatialQueryFilter pointsOnlyQuery = new SpatialQueryFilter()
                {
                    FilterGeometry = searchGeometry,
                    SpatialRelationship = SpatialRelationship.Intersects,
                    SubFields = shapeField
                };

                if (_targetReference != null)
                {
                    // Returned point shapes are asked for in the same reference that the search
                    // used.
                    pointsOnlyQuery.OutputSpatialReference = _targetReference;
                }

                // pass in layer (selection), filter, and shape field
                var factory = new SelectionInputCursorCreator()
                    .SetLayer(_pscConverter.SplitLayer)
                    .SetUseSelection(_pscConverter.UseSplitLayerSelection)
                    .SetFilter(pointsOnlyQuery);

                Stack<Geometry> splitLines = new Stack<Geometry>();
                // Holds the distance along the line for each matched point.
                List<double> idsOnLine = new List<double>();

                // get cursor
                using (RowCursor pointsCursor = factory.GetCursor(tracker, out int _))
                {
                    Feature point;
                    // Reading stops at the end of the cursor or at the first row that is not a
                    // feature; rows whose shape is not a MapPoint are ignored.
                    while (pointsCursor.MoveNext() && (point = pointsCursor.Current as Feature) != null)
                    {
                        if (point.GetShape() is MapPoint mp)
                        {
                            // the location of the point along the line
                            GeometryEngine.Instance.QueryPointAndDistance(splittingLine,
                                                                      SegmentExtension.NoExtension,
                                                                      mp,
                                                                      AsRatioOrLength.AsLength,
                                                                      out double distanceAlongCurve,
                                                                      out _,
                                                                      out _);

                            idsOnLine.Add(distanceAlongCurve);
                        }
                    }
                }

                // Duplicate distances collapse into one, and a point at distance 0 gives no split.
                // Sorting orders the splits along the line; for example, {30, 10, 30, 0} becomes
                // {10, 30}.
                idsOnLine = idsOnLine.Distinct().Where(d => d > 0).ToList();
                idsOnLine.Sort();

                // indices of the segments where each piece starts
                List<int> splitIndices = new List<int>();
                // The leading 0 lets piece k span from splitIndices[k] to splitIndices[k + 1],
                // where entry k + 1 comes from the split at idsOnLine[k].
                splitIndices.Add(0);

                PolylineBuilder builder = new PolylineBuilder(splittingLine);

                foreach (double distance in idsOnLine)
                {
                    // The returned value is recorded as the index of the segment where the next
                    // piece starts; -1 is handled below as a split whose index was not reported.
                    int splitIndex = builder.SplitAtDistance(distance, true, false);
                    splitIndices.Add(splitIndex);
                }

                Polyline splitLine = builder.ToGeometry();

                List<Segment> segments = new List<Segment>();
                // Segments from all parts are flattened into one list, so the split indices are
                // counted across parts.
                foreach (ReadOnlySegmentCollection part in splitLine.Parts)
                {
                    foreach (Segment segment in part)
                    {
                        segments.Add(segment);
                    }
                }

                int segmentCount = segments.Count;
                // The closing count makes the last piece run to the end. For example, with 5
                // segments and splits reported at 2 and 4, the indices [0, 2, 4, 5] give pieces
                // made of segments 0–1, 2–3 and 4.
                splitIndices.Add(segmentCount);

                List<Segment> pieceSegments = new List<Segment>();
                bool hasZ = splittingLine.HasZ;
                bool hasM = splittingLine.HasM;

                for (int index = 0; index < splitIndices.Count - 1; index++)
                {
                    pieceSegments.Clear();

                    int startIndex = splitIndices[index];
                    int endIndex = splitIndices[index + 1];

                    // For an unreported split, segments are collected from startIndex until one
                    // whose end point exactly equals the split point. That segment's index plus
                    // one then replaces the -1 so that the next piece starts after it.
                    if (endIndex != -1)
                    {
                        for (int segmentIndex = startIndex; segmentIndex < endIndex; segmentIndex++)
                        {
                            pieceSegments.Add(segments[segmentIndex]);
                        }
                    }
                    else
                    {
                        // the split was not reported, look for the segment ending at the split point
                        double distance = idsOnLine[index];
                        // The split point is read from the already split line at the same distance
                        // that was used for the split.
                        MapPoint splitPoint = GeometryEngine.Instance.QueryPoint(splitLine, SegmentExtension.NoExtension, distance, AsRatioOrLength.AsLength);

                        for (int segmentIndex = startIndex; segmentIndex < segmentCount; segmentIndex++)
                        {
                            Segment segment = segments[segmentIndex];
                            pieceSegments.Add(segment);

                            MapPoint endPoint = segment.EndPoint;

                            if (endPoint.X != splitPoint.X)
                            {
                                continue;
                            }

                            if (endPoint.Y != splitPoint.Y)
                            {
                                continue;
                            }

                            // Z is compared only when the line has Z values; X and Y must match
                            // exactly.
                            if (!hasZ || endPoint.Z == splitPoint.Z)
                            {
                                splitIndices[index + 1] = segmentIndex + 1;
                                break;
                            }
                        }
                    }

                    // Each piece is built in the source line's spatial reference with its Z and M
                    // flags; a null result is skipped.
                    Polyline piece = pieceSegments.ToPolyline(splittingLine.SpatialReference, hasZ, hasM);

                    if (piece != null)
                    {
                        splitLines.Push(piece);
                    }
                }

                _geometries = splitLines;
            }

            #endregion
        }

        /// <summary>
        /// Leaves the splitting to the Geoprocessor's CalculateSafeGeometryPieces and writes each
        /// returned piece with the source row's attributes.
        /// </summary>
        public class PolylineSplitConverterOper : DecomposeOperator
        {
            #region Private Variables
            private readonly SplitPolylinesConverter _splitConverter;
            /// <summary>
            /// Enumerator over the current row's pieces, advanced by one on each ProcessRow call.
            /// </summary>
            private IEnumerator<Geometry> _splitLinesGeometryCursor;
            private readonly Geoprocessor _gp;
            #endregion

            #region Public Constructor
            public PolylineSplitConverterOper(Geoprocessor geoprocessor, SplitPolylinesConverter psc) : base(psc)
            {
                _splitConverter = psc;
                _gp = geoprocessor;
            }
            #endregion

            /// <summary>
            /// The row is cast directly to Feature, and its shape is handed to the Geoprocessor
            /// together with the cancel tracker.
            /// </summary>
            protected override void PreprocessRow(Row row, ICancelTracker tracker)
            {

                Geometry rowGeometry = ((Feature)row).GetShape();

                IEnumerable<Geometry> pieces = _gp.CalculateSafeGeometryPieces(rowGeometry, tracker);

                _splitLinesGeometryCursor = pieces.GetEnumerator();
            }

            /// <summary>
            /// Depends on the enumerator set in PreprocessRow for the same row and returns false
            /// once that enumerator is exhausted.
            /// </summary>
            protected override bool ProcessRow(Row row, ICancelTracker tracker)
            {
                if (!_splitLinesGeometryCursor.MoveNext())
                {
                    return false;
                }

                Geometry geometry = _splitLinesGeometryCursor.Current;
                WriteGeometry(geometry);
                CopyAttributes(_splitConverter.FieldMap, row);

                return true;
            }
        }
        #endregion
    }
}
