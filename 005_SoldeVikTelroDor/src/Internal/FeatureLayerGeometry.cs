/*
 * Builds the descriptive rows shown for one feature's shape and gathers the records related to
 * that feature. Both async methods run their work through QueuedTask.Run, because the feature
 * table, inspector and layer definition are read through the ArcGIS Pro API. GetGeometryInfo loads
 * the inspector, reads the shape and branches on its geometry type. It emits a flat array of
 * CoordinateValue rows, some of which hold nested lists or envelopes from Geometry.cs.
 * GetRelatedRecordsAsync walks every feature layer and standalone table in the active map, then
 * the layer's own table, and collects the related records from all of them.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A RelatedItem for one feature, identified by its layer or feature-class item and its
    /// ObjectId.
    /// </summary>
    internal sealed class FeatureLayerGeometry : RelatedItem
    {
        /// <summary>
        /// Backing store for FeatureLayer; it stays null when the FeatureClassItem constructor is
        /// used, until Source is assigned.
        /// </summary>
        private BasicFeatureLayer bfl;

        /// <summary>
        /// Full setup. It records the item and ObjectId, prepares the inspector from the item and
        /// takes its layer, so both async methods can run.
        /// </summary>
        internal FeatureLayerGeometry(BasicFeatureLayerItem2 item, Int64 oid)
        {
            Context = item;
            ObjectId = oid;
            InitializeInspector(item);
            FeatureLayer = item.BasicFeatureLayer;
        }

        /// <summary>
        /// Sets only Context and ObjectId. It neither calls InitializeInspector nor sets
        /// FeatureLayer, and the methods below read both.
        /// </summary>
        internal FeatureLayerGeometry(FeatureClassItem item, Int64 oid)
        {
            Context = item;
            ObjectId = oid;
        }

        internal BasicFeatureLayer FeatureLayer
        {
            get => bfl;
            private set => bfl = value;
        }

        /// <summary>
        /// The setter requires a BasicFeatureLayerItem2: the cast throws InvalidCastException for
        /// any other ITableItem, a FeatureClassItem included. After the cast it repeats the layer
        /// constructor's inspector and layer setup.
        /// </summary>
        public override ITableItem Source
        {
            get => Context;
            set
            {
                Context = value;
                var item = (BasicFeatureLayerItem2)Context;
                InitializeInspector(item);
                FeatureLayer = item.BasicFeatureLayer;
            }
        }

        // A feature has a shape (the base, a related table's row, has none)
        public override bool HasGeometry() => true;

        /// <summary>
        /// Returns null for an empty shape. It throws when there is no inspector, or when the
        /// loaded inspector has no attributes, meaning the feature could not be read.
        /// </summary>
        public override Task<IInfoItem[]> GetGeometryInfo() => QueuedTask.Run(() =>
        {
            if (Inspector == null)
                throw new NullReferenceException();

            LoadInspector();
            if (!Inspector.HasAttributes)
                throw new Exception("Cannot query feature");

            var shape = Inspector.Shape;
            if (shape.IsEmpty)
                return null;

            // These strings are passed as the third CoordinateValue argument. GetDisplayText uses
            // that argument as a composite format string for the value.
            var projFormat = "Envelope: {0:N2}, {1:N2} {2:N2}, {3:N2} ";
            var geoFormat = "相对偏差：{0:F2} ‰ ";
            var xyUnit = "";
            var zUnit = "";
            var format = projFormat;
            var sr = shape.SpatialReference;
            if (sr != null)
            {
                if (sr.Unit is Unit xy)
                    xyUnit = xy.Name;
                if (sr.ZUnit is Unit z)
                    zUnit = z.Name;
                // Both checks run in order, so a geographic reference leaves geoFormat in place. A
                // reference that is neither projected nor geographic keeps projFormat.
                if (sr.IsProjected)
                    format = projFormat;
                if (sr.IsGeographic)
                    format = geoFormat;
            }

            var list = new List<IInfoItem>();
            // The geometry type row always comes first, in both branches below.
            list.Add(new CoordinateValue(InfoType.General_Type, shape.GeometryType.ToString()));
            // Only a FeatureLayer gets the per-type breakdown. Any other BasicFeatureLayer falls
            // to the else branch, which shows only units and extent.
            if (FeatureLayer is ArcGIS.Desktop.Mapping.FeatureLayer)
            {
                switch (shape)
                {
                    case MapPoint point:
                        list.Add(new CoordinateValue(InfoType.General_X, point.X, format));
                        list.Add(new CoordinateValue(InfoType.General_Y, point.Y, format));
                        double coord;
                        if (shape.HasZ)
                        {
                            coord = point.Z;
                            // Z and M values go through DoubleFormatter first and are stored
                            // already formatted, with no format of their own. X and Y instead keep
                            // the raw double plus a format.
                            list.Add(new CoordinateValue(InfoType.General_Z, DoubleFormatter.Format(ref coord, projFormat)));
                        }

                        if (shape.HasM)
                        {
                            coord = point.M;
                            list.Add(new CoordinateValue(InfoType.General_M, DoubleFormatter.Format(ref coord, projFormat)));
                        }

                        list.Add(new CoordinateValue(InfoType.General_XYUnit, xyUnit));
                        // The Z unit row appears only for Z-aware shapes; the XY unit row is
                        // always added.
                        if (shape.HasZ) list.Add(new CoordinateValue(InfoType.General_ZUnit, zUnit));
                        break;
                    case Multipoint multipoint:
                        var ptCount = multipoint.PointCount;
                        list.Add(new CoordinateValue(InfoType.General_PointCount, ptCount));
                        list.Add(new CoordinateValue(InfoType.General_XYUnit, xyUnit));
                        if (shape.HasZ) list.Add(new CoordinateValue(InfoType.General_ZUnit, zUnit));
                        var env = shape.Extent;
                        if (!env.IsEmpty)
                        {
                            list.Add(new CoordinateValue(InfoType.Extents, new EnvelopeCoordinates(env, format)));
                        }

                        // Point rows are numbered from 1 through the General_PointN pattern, one
                        // nested PointInfoList for each point.
                        for (int i = 0; i < ptCount; i++)
                        {
                            list.Add(new CoordinateValue(string.Format(InfoType.General_PointN, i + 1), new PointInfoList(multipoint.Points[i], format)));
                        }

                        break;
                    case Polyline polyline:
                        var lineCount = polyline.PointCount;
                        list.Add(new CoordinateValue(InfoType.General_PointCount, lineCount));
                        // Each part is a segment collection, so summing their Counts gives the
                        // total number of segments. For example, one part with 4 vertices has 3
                        // segments.
                        var segCount = polyline.Parts.Sum(a => a.Count);
                        list.Add(new CoordinateValue(InfoType.General_SegmentCount, segCount));
                        var partCount = polyline.PartCount;
                        list.Add(new CoordinateValue(InfoType.General_PartCount, partCount));
                        list.Add(new CoordinateValue(InfoType.General_XYUnit, xyUnit));
                        if (shape.HasZ) list.Add(new CoordinateValue(InfoType.General_ZUnit, zUnit));
                        list.Add(new CoordinateValue(InfoType.General_Length, polyline.Length, format));
                        // Start and end come from the first and last vertex of the whole polyline,
                        // across all of its parts.
                        var ends = polyline.Points;
                        if (ends != null && ends.Count > 0)
                        {
                            list.Add(new CoordinateValue(InfoType.General_StartPoint, new PointInfoList(ends.First(), format)));
                            list.Add(new CoordinateValue(InfoType.General_EndPoint, new PointInfoList(ends.Last(), format)));
                        }

                        env = shape.Extent;
                        if (!env.IsEmpty)
                        {
                            list.Add(new CoordinateValue(InfoType.Extents, new EnvelopeCoordinates(env, format)));
                        }

                        // A single-part polyline already shows everything in the rows above, so
                        // per-part rows appear only when there are two or more parts.
                        if (partCount <= 1)
                            break;
                        for (int i = 0; i < partCount; i++)
                        {
                            // Each part is rebuilt as its own polyline with the parent's spatial
                            // reference and Z/M awareness, so its length is measured in the same
                            // units.
                            var part = polyline.Parts[i].ToPolyline(sr, shape.HasZ, shape.HasM);
                            list.Add(new CoordinateValue(string.Format(InfoType.General_Part, i + 1), new PolylineInfoList(part, format)));
                        }

                        break;
                    case Polygon polygon:
                        var partsCnt = polygon.PartCount;
                        var exteriorPartsCnt = 0;
                        var interiorPartsCnt = 0;
                        var rings = new List<IInfoItem>();
                        foreach (var part in polygon.Parts)
                        {
                            var ply = part.ToPolygon(sr, shape.HasZ, shape.HasM);
                            // Each ring is classified by the sign of its area when it stands alone
                            // as a polygon. An area of zero or more counts as exterior; a negative
                            // area counts as interior. The two kinds are numbered separately, so
                            // the parts exterior, hole, exterior give Exterior 1, Interior 1 and
                            // Exterior 2.
                            if (ply.Area >= 0)
                            {
                                exteriorPartsCnt++;
                                // Ring entries are made only for polygons with several parts. They
                                // are held back and appended after the summary rows.
                                if (partsCnt > 1)
                                {
                                    rings.Add(new CoordinateValue(string.Format(InfoType.General_RingExterior, exteriorPartsCnt), new PolygonEntryList(ply, format)));
                                }
                            }
                            else
                            {
                                interiorPartsCnt++;
                                if (partsCnt > 1)
                                {
                                    rings.Add(new CoordinateValue(string.Format(InfoType.General_RingInterior, interiorPartsCnt), new PolygonEntryList(ply, format)));
                                }
                            }
                        }

                        list.Add(new CoordinateValue(InfoType.General_ExteriorRings, exteriorPartsCnt));
                        list.Add(new CoordinateValue(InfoType.General_InteriorRings, interiorPartsCnt));
                        var ptCnt = polygon.PointCount;
                        list.Add(new CoordinateValue(InfoType.General_PointCount, ptCnt));
                        var segmentsCnt = polygon.Parts.Sum(a => a.Count);
                        list.Add(new CoordinateValue(InfoType.General_SegmentCount, segmentsCnt));
                        list.Add(new CoordinateValue(InfoType.General_PartCount, partsCnt));
                        list.Add(new CoordinateValue(InfoType.General_XYUnit, xyUnit));
                        if (shape.HasZ) list.Add(new CoordinateValue(InfoType.General_ZUnit, zUnit));
                        list.Add(new CoordinateValue(InfoType.General_Length, polygon.Length, format));
                        list.Add(new CoordinateValue(InfoType.General_Area, polygon.Area, format));
                        var points = polygon.Points;
                        if (points != null && points.Count > 0)
                        {
                            list.Add(new CoordinateValue(InfoType.General_StartPoint, new PointInfoList(points.First(), format)));
                            list.Add(new CoordinateValue(InfoType.General_EndPoint, new PointInfoList(points.Last(), format)));
                        }

                        env = shape.Extent;
                        if (!env.IsEmpty)
                        {
                            list.Add(new CoordinateValue(InfoType.Extents, new EnvelopeCoordinates(env, format)));
                        }

                        list.AddRange(rings);
                        break;
                    // Multipatch shows no Z unit row and no start or end points, only counts, the
                    // XY unit and the extent.
                    case Multipatch multipatch:
                        var ptCount3 = multipatch.PointCount;
                        list.Add(new CoordinateValue(InfoType.General_PointCount, ptCount3));
                        var patchCount = multipatch.PatchCount;
                        list.Add(new CoordinateValue(InfoType.General_PartCount, patchCount));
                        list.Add(new CoordinateValue(InfoType.General_XYUnit, xyUnit));
                        env = shape.Extent;
                        if (!env.IsEmpty)
                        {
                            list.Add(new CoordinateValue(InfoType.Extents, new EnvelopeCoordinates(env, format)));
                        }

                        break;
                }
            }
            else
            {
                list.Add(new CoordinateValue(InfoType.General_XYUnit, xyUnit));
                if (shape.HasZ) list.Add(new CoordinateValue(InfoType.General_ZUnit, zUnit));
                // The shape was checked as non-empty above, so its extent is used here without a
                // further check.
                list.Add(new CoordinateValue(InfoType.Extents, new EnvelopeCoordinates(shape.Extent, format)));
            }

            return list.ToArray();
        });

        /// <summary>
        /// Returns null when Source4 is unset or no map view is active. Otherwise the records are
        /// ordered as follows: related records from the other feature layers, then from the
        /// standalone tables, then those from the layer's own table for this ObjectId.
        /// </summary>
        public override Task<IFeatureRecord[]> GetRelatedRecordsAsync() => QueuedTask.Run(() =>
        {
            if (Source4 == null)
                return null;

            var activeMap = MapView.Active?.Map;
            if (activeMap == null)
                return null;

            // IgnoredNames is shared state on the base class. It is cleared so that nothing left
            // from an earlier call carries over into this one.
            IgnoredNames.Clear();

            var layers = activeMap.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().ToArray();
            var tables = activeMap.StandaloneTables;
            // The relates are read from the layer's CIM definition. This needs FeatureLayer to be
            // set, so the FeatureClassItem constructor alone is not enough.
            var cimFeatureLayer = (CIMBasicFeatureLayer)FeatureLayer.GetDefinition();
            var connection = SingletonHolder220.eils(MapMemberConnectionResolver.dssk(FeatureLayer));
            var relates = cimFeatureLayer.FeatureTable.Relates;
            var list = new List<IFeatureRecord>();
            for (int idx = 0; idx < layers.Length; idx++)
            {
                var mLyr = layers[idx];
                // The feature's own layer is skipped here. Its table is handled once, through
                // GetRelatedItems below.
                if (mLyr == FeatureLayer)
                    continue;
                list.AddRange(GetRelatedFeatureItems(mLyr, relates, connection));
            }

            foreach (var lyr in tables)
            {
                list.AddRange(GetRelatedTableItems(lyr, relates, connection));
            }

            // The table is disposed once its related items have been collected.
            using (var joinTable = FeatureLayer.GetTable())
            {
                list.AddRange(GetRelatedItems(joinTable, ObjectId, layers, tables));
            }

            return list.ToArray();
        });

        /// <summary>
        /// Returns the extent of this feature's shape, or null in three cases: the row is not a
        /// Feature, the shape is null, or any step throws. The call is not wrapped in QueuedTask,
        /// so it is meant to run where ArcGIS Pro data access is allowed.
        /// </summary>
        internal Envelope GetFeatureExtent()
        {
            try
            {
                // Both the table and the row are disposed when the method returns, including
                // through the catch path.
                using var table = FeatureLayer.GetTable();
                using var row = SingletonHolder181.eiis(table, ObjectId);
                if (row is Feature feature)
                {
                    var shape = feature.GetShape();
                    return shape == null ? null : shape.Extent;
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
