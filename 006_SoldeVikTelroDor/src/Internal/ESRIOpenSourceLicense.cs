using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    #region Radial sort
    internal static class RadialSort
    {
        public static IEnumerable<MapPoint> OrderByAngle(List<MapPoint> pointsIn)
        {
            if (pointsIn == null || pointsIn.Count == 0)
                return pointsIn;

            //find the centroid
            MapPointBuilderEx centerPtBld = new MapPointBuilderEx((SpatialReference)null);
            double sumX = 0, sumY = 0;
            foreach (var mp in pointsIn)
            {
                sumX += mp.X;
                sumY += mp.Y;
            }

            MapPoint firstPoint = pointsIn.First();
            centerPtBld.SpatialReference = firstPoint.SpatialReference;
            centerPtBld.HasZ = firstPoint.HasZ;
            centerPtBld.HasM = firstPoint.HasM;
            centerPtBld.X = sumX / pointsIn.Count();
            centerPtBld.Y = sumY / pointsIn.Count();

            var centroid = centerPtBld.ToGeometry();

            //create "angle" comparison function, ties are decided by the distance
            Comparison<MapPoint> polarComparer = (p, ps) =>
            {
                int result = Compare(PolarAngle, centroid, p, ps);
                return result != 0 ? result : Compare(Dist2, centroid, p, ps);
            };

            //sort by angle
            pointsIn.Sort(polarComparer);

            return pointsIn;
        }

        private static int Compare(Func<MapPoint, MapPoint, double> measure, MapPoint centroid,
                                   MapPoint p, MapPoint pi)
        {
            double value = measure(centroid, p);
            return value.CompareTo(measure(centroid, pi));
        }

        private static double PolarAngle(MapPoint pc, MapPoint p)
        {
            double ang = 0;
            double dX = p.X - pc.X;
            double dY = p.Y - pc.Y;
            if (Math.Abs(dX) > double.Epsilon)
            {
                ang = Math.Atan(dY / dX);
                if (dX > 0)
                {
                    if (!(dY > 0))
                        ang += (2 * Math.PI);
                }
                else
                    ang += (Math.PI);
            }
            else
            {
                if (dY > 0)
                    ang = Math.PI / 2;
                else if (dY < 0)
                    ang = 1.5 * Math.PI;
            }
            return ang;
        }

        private static double Dist2(MapPoint k, MapPoint p)
        {
            double dX = p.X - k.X;
            double dY = p.Y - k.Y;
            return dX * dX + dY * dY;
        }
    }
    #endregion

    #region polylines to polygons
    // Pairs up the parts of a polyline by the end points that are closest together
    // and orients the parts so that they can be closed into polygons.
    internal static class PolylineSplitter2
    {
        /// <summary>
        /// Orders and orients the parts of the polyline so that they can be closed into polygons
        /// </summary>
        /// <param name="polyline">
        /// A polyline whose parts are to be paired up by their nearest end points
        /// </param>
        /// <returns>the parts of the polyline as single polylines</returns>
        public static List<Polyline> SplitPolyline(Polyline polyline)
        {
            FileWriter.oep(polyline, StringDecoder.Decode("", 59676));

            //Build an array of start (0) and end (1) points
            int partCount = polyline.PartCount;
            MapPoint[] extremes = new MapPoint[partCount * 2];
            Polyline[] newParts = new Polyline[partCount];
            for (int part = 0; part < partCount; ++part)
            {
                newParts[part] = PolylineBuilderEx.CreatePolyline(polyline.Parts[part],
                    polyline.SpatialReference);
                extremes[part * 2] = newParts[part].Points[0];
                extremes[part * 2 + 1] = newParts[part].Points[newParts[part].PointCount - 1];
            }

            //The envelope restricts the area in which the end points are searched
            Envelope env = polyline.Extent;
            NodeList<SegmentNode> cachedEnds = CreateKD2TreeData(extremes, env);

            //The allowable error in a match depends on the average part size
            double errorPerSegment = 4 * Math.Max(env.Height / partCount, env.Width / partCount);
            if (errorPerSegment == 0)
                errorPerSegment = .04;

            List<Polyline> polyArr = new List<Polyline>(partCount) { newParts[0] };
            GeodesicSolver solver = new GeodesicSolver(polyline.SpatialReference, false);
            HashSet<int> visited = new HashSet<int>();

            // the runs of parts that are closed off
            List<SegmentInfo> segments = new List<SegmentInfo>();
            int segmentStart = 0;

            int startId = 0;  // index of the first end point that is being scanned

            //walk all the unpaired segments until all of them are paired up
            while (polyArr.Count < partCount)
            {
                visited.Add(startId);
                visited.Add(startId + 1);

                double minError1 = double.MaxValue;  // min distance to start
                int nxtBestIndex1 = FindBestMatch(cachedEnds, solver, extremes, startId,
                                                   errorPerSegment, visited, out minError1);

                double minError = double.MaxValue;  // min distance to end
                int nxtBestIndex = FindBestMatch(cachedEnds, solver, extremes,
                                                 startId + 1, errorPerSegment, visited,
                                                 out minError);

                int nxtBestIndex2;
                if (minError1 < minError)
                    nxtBestIndex2 = nxtBestIndex1;
                else
                    nxtBestIndex2 = nxtBestIndex;

                int segToFetch = nxtBestIndex2 / 2;
                Polyline ext = newParts[segToFetch];
                if (nxtBestIndex2 % 2 != 0)  // its an endpoint that is nearest to the startid segment
                {
                    ext = (Polyline)GeometryEngine.Instance.ReverseOrientation(ext);
                    (extremes[nxtBestIndex2 - 1], extremes[nxtBestIndex2]) =
                        (extremes[nxtBestIndex2], extremes[nxtBestIndex2 - 1]);
                }

                if (minError1 < minError)
                {
                    // close off the current run of parts
                    segments.ForEach(s => s.PointCount++);
                    segments.Add(new SegmentInfo { StartIndex = segmentStart, EndIndex = polyArr.Count, PointCount = 1 });
                    segmentStart = polyArr.Count;
                }

                // determine which index to use based on index completing the pair
                // if the index is even, then its a start point, otherwise its the end-point
                int restart_id = nxtBestIndex2 % 2 == 0 ? nxtBestIndex2 : nxtBestIndex2 - 1;

                polyArr.Add(ext);

                // set up for next iteration
                startId = restart_id;
            }

            // reverse the runs that were counted an odd number of times
            for (int i = 0; i < segments.Count; i++)
            {
                if (segments[i].PointCount % 2 == 0)
                    continue;
                for (int j = segments[i].StartIndex; j < segments[i].EndIndex; j++)
                    polyArr[j] = (Polyline)GeometryEngine.Instance.ReverseOrientation(polyArr[j]);
            }

            return polyArr;
        }

        /// <summary>
        /// finds the nearest neighbour point
        /// </summary>
        /// <param name="cachedEnds">the tree holding all the end points</param>
        /// <param name="solver">solver which measures the distance between the points</param>
        /// <param name="extremes">all the 'extremity' points of the polyline i.e. the start and end points</param>
        /// <param name="startId">the starting point</param>
        /// <param name="errorThreshold">the error threshold</param>
        /// <param name="visited">the end points that are already paired up</param>
        /// <param name="minError">the distance to the nearest point</param>
        /// <returns>the index of the nearest point</returns>
        private static int FindBestMatch(NodeList<SegmentNode> cachedEnds,
                                        GeodesicSolver solver,
                                        MapPoint[] extremes, int startId, double errorThreshold,
                                        HashSet<int> visited, out double minError)
        {
            ShapeMeasure origin = solver.ConvertGeometry(extremes[startId], false);
            Envelope ext = extremes[startId].ToEnvelope(errorThreshold);
            double growFactor = 2;
            int bestIndex = -1;
            ext = ext.Normalize();

            minError = double.MaxValue;

            // grow the search area until some unpaired end points are found
            List<SegmentNode> ids;
            do
            {
                ext = ext.Expand(growFactor, growFactor, true);
                ids = cachedEnds.Query(new EnvelopeBounds(ext));
                ids.RemoveAll(node => visited.Contains(node.Index));
            } while (ids.Count == 0);

            for (int i = 0; i < ids.Count; i++)
            {
                SegmentNode node = ids[i];
                ShapeMeasure candidate = solver.ConvertGeometry(extremes[node.Index], false);
                double error = solver.MeasureDistance(origin, candidate);

                if (minError > error)
                {
                    minError = error;
                    bestIndex = node.Index;
                }
            }
            return bestIndex;
        }

        private static NodeList<SegmentNode> CreateKD2TreeData(MapPoint[] extremes, Envelope env)
        {
            NodeList<SegmentNode> results = new NodeList<SegmentNode>(new EnvelopeBounds(env), 0.001);

            //foreach end point
            for (int j = 0; j < extremes.Length; j++)
            {
                results.Insert(new SegmentNode { Owner = new EnvelopeBounds(extremes[j].Extent), Index = j });
            }
            return results;
        }

        internal class SegmentInfo
        {
            private int _startIndex;
            private int _endIndex;
            private int _pointCount;

            public int StartIndex
            {
                get => _startIndex;
                set => _startIndex = value;
            }

            public int EndIndex
            {
                get => _endIndex;
                set => _endIndex = value;
            }

            public int PointCount
            {
                get => _pointCount;
                set => _pointCount = value;
            }
        }
    }

    public sealed class SegmentNode : IHasSettings
    {
        private EnvelopeBounds _owner;
        private int _index;

        public EnvelopeBounds Owner
        {
            get => _owner;
            set => _owner = value;
        }

        public int Index
        {
            get => _index;
            set => _index = value;
        }

        EnvelopeBounds IHasSettings.Settings => _owner;
    }
    #endregion
}
