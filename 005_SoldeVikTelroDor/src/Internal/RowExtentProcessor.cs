/*
 * Turns point features into polygon output. Before any rows are processed, the query's point and
 * multipoint vertices are paired with a numeric weight value and handed to a polygon assembler.
 * That assembler is set up with the source's spatial reference, an extent and a tolerance. Then,
 * for each processed feature, a nested row writer copies the source attributes and inserts one row
 * per vertex of its shape, each row shaped by a polygon built from the shared assembler. The
 * cursor and assembler are created in BeforeProcess and disposed in AfterProcess, so row
 * processing must happen between those two calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RowExtentProcessor : FeatureQueryCursor
    {
        #region Private Fields

        private Envelope _extent;
        private bool _zoomToSelected;
        private string _originalSketchStyle;
        private double _maxArea = 0;
        private Dictionary<int, string> _fieldIDS = new Dictionary<int, string>();

        private RowCursor _cursor;
        private PolygonAssembler2 _polygon = null;

        #endregion

        public RowExtentProcessor(FeatureSource source, string weightFieldName, QueryFilter filter, Envelope extent, bool useSelection, bool zoomToSelected)
            : base(source, useSelection, true, filter)
        {
            // The weight field name is kept under _sketchStyle, and ReadRecords reads each
            // feature's value from this field.
            _sketchStyle = weightFieldName;
            _extent = extent;
            _zoomToSelected = zoomToSelected;
        }

        #region Public Properties
        private string _sketchStyle
        {
            get { return _originalSketchStyle; }
            set { _originalSketchStyle = value; }
        }

        /// <summary>
        /// Passed to the assembler as ExtentSettings.Tolerance; BeforeProcess reads it once, so it
        /// stays 0 unless it is set before processing starts.
        /// </summary>
        public double Tolerance
        {
            get { return _maxArea; }
            set { _maxArea = value; }
        }
        #endregion Public Properties

        protected override void BeforeProcess(ICancelTracker cancelTracker)
        {
            IEnumerable<RecordEntry> records;
            long rowCount;
            string fieldName;

            base.BeforeProcess(cancelTracker);
            _polygon = new PolygonAssembler2();

            try
            {
                ExtentSettings settings = new ExtentSettings();
                settings.SpatialReference = ((FeatureSource)Source).SpatialReference;
                // With zoomToSelected the envelope is scaled by a ratio of 1.1 about its center,
                // so a 100 by 50 extent becomes 110 by 55.
                settings.Extent = _zoomToSelected ? _extent.Expand(1.1, 1.1, true) : _extent;
                settings.Tolerance = Tolerance;

                _polygon.LoadSpatialReference(settings);
                _cursor = Query.OpenCursor(cancelTracker, out rowCount);
                // ReadRecords is an iterator, so nothing is read from _cursor on this line; rows
                // are pulled only as AddRecords enumerates the sequence, while the cursor is still
                // open.
                records = ReadRecords(_cursor);
                _polygon.AddRecords(records);
            }
            catch (EngineException e)
            {
                int errorCode = e.ErrorCode;
                // Error codes missing from _fieldIDS get the generic unknown-error text, and throw
                // then rethrows the same exception with its stack trace kept.
                if (!_fieldIDS.TryGetValue(errorCode, out fieldName))
                {
                    fieldName = EngineException.UnknownErrorMessage;
                }
                e.UpdateMessage(fieldName);
                throw;
            }
        }

        protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor cursor)
        {
            return new PolygonRowWriter(this);
        }

        protected override void AfterProcess(ICancelTracker cancelTracker)
        {
            // Both objects are created in BeforeProcess, so this step relies on that method having
            // completed.
            _cursor.Dispose();
            _polygon.Dispose();
        }

        private class PolygonRowWriter : FeatureQueryCursor.RowProcessor
        {
            private readonly RowExtentProcessor _tool;
            public PolygonRowWriter(RowExtentProcessor t) : base(t)
            {
                _tool = t;
            }

            protected override void ProcessRow(Row r, ICancelTracker c)
            {
                var f = r as Feature;
                if (f == null)
                {
                    return;
                }

                Geometry geom = f.GetShape();

                if (geom == null || geom.IsEmpty)
                    return;

                // One row is inserted per vertex, so a feature with three points yields three
                // inserted rows while RowCount rises by one. Non-feature rows and empty shapes
                // return early and are not counted.
                MapPoint[] pts = geom.GetMapPoints().ToArray();
                for (int n = 0; n < pts.Length; n++)
                {
                    if (n == 0)
                    {
                        // copy the attributes of the source row once
                        for (int i = 0; i < Fields.Length; i++)
                        {
                            // Mapped non-geometry columns take the source value, falling back to
                            // the field's OriginalValue if the read or set throws. Indexes below
                            // -1 always get OriginalValue, and an index of exactly -1 or the
                            // geometry slot is left as it is.
                            if (Fields[i].ColumnIndex >= 0 && i != GeometryIndex)
                            {
                                try
                                {
                                    object value = r[Fields[i].ColumnIndex];
                                    SetValue(i, value);
                                }
                                catch
                                {
                                    SetValue(i, Fields[i].OriginalValue);
                                }
                            }
                            else if (Fields[i].ColumnIndex < -1)
                            {
                                SetValue(i, Fields[i].OriginalValue);
                            }
                        }
                    }

                    // Each call asks the shared assembler for a new polygon through BuildPolygon.
                    Polygon polygon = GetPolygon();
                    SetShape(polygon);
                    InsertRow();
                }

                RowCount++;
            }

            private Polygon GetPolygon()
            {
                return _tool._polygon.BuildPolygon();
            }
        }

        #region Private Methods
        private IEnumerable<RecordEntry> ReadRecords(RowCursor cur)
        {
            foreach (Feature f in cur.AsFeatures())
            {
                // The using block disposes each feature when the iterator moves past it or when
                // the enumeration is disposed.
                using (f)
                {
                    Geometry originalGeom = f.GetShape();
                    if (originalGeom == null || originalGeom.IsEmpty)
                        continue;

                    //Get the OID field for displaying with the results:
                    long oidField = f.GetObjectID();

                    object fieldValue = f[_sketchStyle];
                    double parsedValue;
                    // Null or unparsable values become -1. Parsing follows the current culture, so
                    // "12.5" gives 12.5 only where '.' is the decimal separator.
                    double currentValue = double.TryParse(fieldValue != null ? fieldValue.ToString() : null, out parsedValue) ? parsedValue : -1d;

                    // Only points and multipoints produce records, one per vertex, each with the
                    // feature's object ID and weight; other geometry types yield nothing.
                    if (originalGeom is MapPoint point)
                    {
                        yield return new RecordEntry(point, oidField, currentValue);
                    }
                    else if (originalGeom is Multipoint multipoint)
                    {
                        foreach (MapPoint vertex in multipoint.Points)
                        {
                            yield return new RecordEntry(vertex, oidField, currentValue);
                        }
                    }
                }
            }
        }
        #endregion Private Methods
    }
}
