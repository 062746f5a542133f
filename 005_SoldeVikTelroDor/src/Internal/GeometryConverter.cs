/*
 * Converts between ArcGIS coordinate, point and envelope types and the internal Vector2D and
 * Envelope2 types by copying X and Y, and adds envelope helpers for padding, squaring and
 * measuring gaps.
 */
using ArcGIS.Core.Geometry;

using System;

namespace SoldeVik.TelroDor.Internal;

internal static class GeometryConverter
{
    public static Envelope2 ToBoundingBox(Envelope a) => new Envelope2(a.XMin, a.YMin, a.XMax, a.YMax);
    public static Vector2D CoordinateToPlanar(Coordinate2D a)
    {
        Vector2D b = default;

        b.Y = a.Y;

        b.X = a.X;

        return b;
    }
    public static Coordinate2D PlanarToCoordinate2D(Vector2D a) => new()
    {

        X = a.X,

        Y = a.Y
    };
    public static Vector2D MapPointToPlanar(MapPoint a)
    {
        Vector2D b = default;

        b.Y = a.Y;

        b.X = a.X;

        return b;
    }
    public static MapPoint PlanarToMapPoint(Vector2D a) => MapPointBuilderEx.CreateMapPoint(a.X, a.Y);
    public static Envelope ExpandGeometryEnvelope(Geometry a, double b)
    {
        Envelope c = a.Extent;

        // Only a flat extent (zero width or height, such as a single point) is padded by b on
        // every side; for example a point at (5,5) with b=2 becomes 3..7 on both axes, while any
        // other extent is returned unchanged.
        if (c.Width == 0 || c.Height == 0)
            return EnvelopeBuilderEx.CreateEnvelope(c.XMin - b, c.YMin - b, c.XMax + b, c.YMax + b, null);

        return c;
    }
    public static Envelope MakeSquareEnvelope(Envelope a)
    {
        // Grows the shorter side from the fixed minimum corner: width 10, height 4 extends YMax by
        // 6.
        if (a.Width > a.Height)
        {
            double b = a.Width - a.Height;

            return EnvelopeBuilderEx.CreateEnvelope(a.XMin, a.YMin, a.XMax, a.YMax + b, null);
        }
        else
        {
            double c = a.Height - a.Width;

            return EnvelopeBuilderEx.CreateEnvelope(a.XMin, a.YMin, a.XMax + c, a.YMax, null);
        }
    }
    /// <summary>
    /// Gives the separation per axis, left at zero where the ranges overlap or touch; a.XMin 10 and
    /// b.XMax 7 give c = 3.
    /// </summary>
    public static void GetEnvelopeGap(Envelope a, Envelope b, out double c, out double d)
    {
        c = d = 0;

        if (a.XMin > b.XMax)
            c = Math.Abs(a.XMin - b.XMax);
        else if (a.XMax < b.XMin)
            c = Math.Abs(a.XMax - b.XMin);

        if (a.YMin > b.YMax)
            d = Math.Abs(a.YMin - b.YMax);
        else if (a.YMax < b.YMin)
            d = Math.Abs(a.YMax - b.YMin);
    }
}
