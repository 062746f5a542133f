/*
 * Converts between ArcGIS envelopes, map points and coordinates and the Vector2D and
 * EnvelopeBounds types, copying only X and Y. It also reshapes envelopes and measures gaps between
 * them. Every method reads envelope corners through the same bound readers (XMin, YMin, XMax,
 * YMax) and builds new envelopes instead of changing the input. No state is shared, so the methods
 * can be called in any order.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal static class EnvelopeConverter2
    {
        public static EnvelopeBounds ToEnvelopeBounds(Envelope envelope)
        {
            // Bounds are passed in min-X, min-Y, max-X, max-Y order, the same order used for every
            // envelope built in this class.
            return SingletonHolder0554.Create(
                EnvelopeBoundsConverter.qvo(envelope),
                EnvelopeLowerYReader.qvq(envelope),
                EnvelopeUpperXReader.rdu(envelope),
                EnvelopeUpperYReader.rdq(envelope)
                );
        }
        
        public static Vector2D ToPlanarPoint(Coordinate2D coordinate)
        {
            Vector2D result = new Vector2D();
            result.X = coordinate.X;
            result.Y = coordinate.Y;
            return result;
        }
        
        public static Coordinate2D ToCoordinate2D(Vector2D vector)
        {
            Coordinate2D result = new Coordinate2D();
            result.X = vector.X;
            result.Y = vector.Y;
            return result;
        }
        
        public static Vector2D FromMapPoint(MapPoint point)
        {
            Vector2D result = new Vector2D();
            // Going through Coordinate2D keeps only X and Y, so any Z or M value on the point is
            // dropped.
            Coordinate2D coordinate = point.Coordinate2D;
            result.X = coordinate.X;
            result.Y = coordinate.Y;
            return result;
        }
        
        public static MapPoint ToMapPoint(Vector2D vector)
        {
            return MapPointFactory.ogb(vector.X, vector.Y, null);
        }
        
        public static Envelope ExpandEnvelope(Geometry geometry, double distance)
        {
            Envelope extent = GeometryExtentProvider.qtm(geometry);
            
            // Only a flat extent is grown, for example from a point or a straight horizontal or
            // vertical line. A point at (5,5) with distance 2 becomes (3,3)-(7,7). Any extent with
            // nonzero width and height is returned unchanged, whatever the distance.
            if (EnvelopeX.GetWidth(extent) == 0 || EnvelopeY.GetHeight(extent) == 0)
            {
                extent = SingletonHolder0594.CreateEnvelope(EnvelopeBoundsConverter.qvo(extent) - distance,
                    EnvelopeLowerYReader.qvq(extent) - distance,
                    EnvelopeUpperXReader.rdu(extent) + distance,
                    EnvelopeUpperYReader.rdq(extent) + distance,
                    null
                    );
            }

            return extent;
        }
        
        public static Envelope MakeSquareEnvelope(Envelope envelope)
        {
            // The shorter side is lengthened to match the longer one, and XMin and YMin stay
            // fixed. A 10-wide, 4-tall envelope gets YMax raised by 6. Equal sides take the else
            // branch with a difference of 0, giving an envelope of the same size.
            if (EnvelopeX.GetWidth(envelope) > EnvelopeY.GetHeight(envelope))
            {
                double difference = EnvelopeX.GetWidth(envelope) - EnvelopeY.GetHeight(envelope);
                return SingletonHolder0594.CreateEnvelope(EnvelopeBoundsConverter.qvo(envelope),
                    EnvelopeLowerYReader.qvq(envelope),
                    EnvelopeUpperXReader.rdu(envelope),
                    EnvelopeUpperYReader.rdq(envelope) + difference,
                    null
                    );
            }
            else
            {
                double difference = EnvelopeY.GetHeight(envelope) - EnvelopeX.GetWidth(envelope);
                return SingletonHolder0594.CreateEnvelope(EnvelopeBoundsConverter.qvo(envelope),
                    EnvelopeLowerYReader.qvq(envelope),
                    EnvelopeUpperXReader.rdu(envelope) + difference,
                    EnvelopeUpperYReader.rdq(envelope),
                    null
                    );
            }
        }
        
        public static void ComputeEnvelopeGap(Envelope first, Envelope second, out double gapX, out double gapY)
        {
            // An axis where the envelopes overlap or touch keeps a gap of 0.
            gapX = gapY = 0;

            // Each axis measures from the nearer edges. For example, first X 10–20 and second X
            // 0–5 give gapX = 10 − 5 = 5.
            if (EnvelopeBoundsConverter.qvo(first) > EnvelopeUpperXReader.rdu(second))
            {
                gapX = AbsoluteValueHelper.Abs(EnvelopeBoundsConverter.qvo(first) - EnvelopeUpperXReader.rdu(second));
            }
            else if (EnvelopeUpperXReader.rdu(first) < EnvelopeBoundsConverter.qvo(second))
            {
                gapX = AbsoluteValueHelper.Abs(EnvelopeUpperXReader.rdu(first) - EnvelopeBoundsConverter.qvo(second));
            }

            if (EnvelopeLowerYReader.qvq(first) > EnvelopeUpperYReader.rdq(second))
            {
                gapY = AbsoluteValueHelper.Abs(EnvelopeLowerYReader.qvq(first) - EnvelopeUpperYReader.rdq(second));
            }
            else if (EnvelopeUpperYReader.rdq(first) < EnvelopeLowerYReader.qvq(second))
            {
                gapY = AbsoluteValueHelper.Abs(EnvelopeUpperYReader.rdq(first) - EnvelopeLowerYReader.qvq(second));
            }
        }
    }
}
