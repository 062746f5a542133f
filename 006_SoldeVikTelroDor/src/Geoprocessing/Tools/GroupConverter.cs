/*
 * Accumulates geometries that arrive as JSON or WKB together with their attribute values, and
 * turns each run of identical attribute values into output geometry. Process compares each row's
 * attributes with the previous row's. When they differ, it finishes the pending group before
 * adding the new geometry, so rows must arrive grouped by attribute. ManyToOneConverter keeps one
 * result per group and ManyToManyConverter keeps an array; both build it through an abstract
 * factory method and then call Reset. Callers read a result after Process returns true, and pass
 * force to GetResultWKB to close the last group.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools
{
    public abstract class GroupConverter<T_IN, T_OUT> : GeometryHolder<T_IN>
        where T_IN : Geometry 
        where T_OUT : Geometry
    {
        readonly IGPCancelTracker tracker;
        object[] lastAttr = null;
        protected SpatialReference _spatialReference;

        public GroupConverter(IGPCancelTracker tracker)
        {
            this.tracker = tracker;
        }

        public virtual bool Process(string json, object[] attrs)
        {
            // On the first row the attributes are compared with themselves, so no empty group is
            // finished.
            if (lastAttr == null)
                lastAttr = attrs;

            // This is an element-wise comparison, and true marks a group boundary: for example,
            // previous {1, "A"} and current {1, "B"} give true and finish the group holding the
            // earlier rows.
            var converged = !lastAttr.SequenceEqual(attrs);
            if (converged)
                FinishGroup();

            var geom = GeometryJsonExtensions.FromJson<T_IN>(json);
            // A row whose geometry can't be parsed adds nothing, but it still sets the attributes
            // used for the next comparison.
            if (geom != null)
                AddGeometry(geom);

            lastAttr = attrs;

            return converged;
        }

        public virtual bool Process(byte[] wkb, object[] attrs)
        {
            if (lastAttr == null)
                lastAttr = attrs;

            var converged = !lastAttr.SequenceEqual(attrs);
            if (converged)
                FinishGroup();

            // Parsing uses _spatialReference, which only this class and derived classes can set;
            // the JSON overload takes no reference.
            var geom = GeometryWkbExtensions.FromWkb<T_IN>(wkb, _spatialReference);
            if (geom != null)
                AddGeometry(geom);

            lastAttr = attrs;

            return converged;
        }

        protected abstract void FinishGroup();

        /// <summary>
        /// The percents argument is not used; the method returns true while the run has not been
        /// canceled.
        /// </summary>
        protected virtual bool CheckCancellation(int percents)
        {
            return !tracker.IsCanceled();
        }
    }

    public abstract class ManyToOneConverter<T_IN, T_OUT> : GroupConverter<T_IN, T_OUT>
        where T_IN : Geometry 
        where T_OUT : Geometry
    {
        T_OUT result;

        public ManyToOneConverter(IGPCancelTracker tracker)
            : base(tracker)
        {
        }

        public string GetResultJSON()
        {
            return GeometryJsonExtensions.ToJson(result);
        }

        public byte[] GetResultWKB(bool force)
        {
            // Forcing finishes the pending group first, which the last group needs because no
            // later row with different attributes will trigger it.
            if (force)
                FinishGroup();

            try
            {
                return GeometryWkbExtensions.ToWkb(result);
            }
            catch { }               // return null if failed to export to WKB (say throws InvalidOperationException in case of self-intersecting polygons)

            return null;
        }

        public byte[][] GetResultForConcaveHullMinimalPolygon()
        {
            // Assumes result is a Polygon, and exports each of its vertices as its own WKB point.
            var pts = (result as Polygon).Points;

            // return ToArray to return the data not as a lazily-evaluated collection
            return pts.Select(GeometryWkbExtensions.ToWkb<MapPoint>).ToArray();
        }

        protected override void FinishGroup()
        {
            // Runs at a group boundary before the new row's geometry is added, so the result
            // covers only the previous group's rows.
            result = CreateGeometry();
            Reset();
        }

        protected abstract T_OUT CreateGeometry();
    }

    public abstract class ManyToManyConverter<T_IN, T_OUT> : GroupConverter<T_IN, T_OUT>
        where T_IN : Geometry 
        where T_OUT : Geometry
    {
        T_OUT[] results;

        public ManyToManyConverter(IGPCancelTracker tracker)
            : base(tracker)
        {
        }

        public string[] GetResultJSON()
        {
            return results.Select(GeometryJsonExtensions.ToJson<T_OUT>).ToArray();
        }

        public byte[][] GetResultWKB(bool force)
        {
            // Same closing rule as the single-result variant: without force the final group never
            // reaches results.
            if (force)
                FinishGroup();

            try
            {
                return results.Select(GeometryWkbExtensions.ToWkb<T_OUT>).ToArray();
            }
            catch { }               // return null if failed to export to WKB (say throws InvalidOperationException in case of self-intersecting polygons)

            return null;
        }

        protected override void FinishGroup()
        {
            results = CreateGeometries();
            Reset();
        }

        protected abstract T_OUT[] CreateGeometries();
    }
}
