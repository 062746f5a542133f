/*
 * Decides whether two map points coincide: one comparer tests plan distance against a tolerance,
 * and a subclass also requires the elevations to lie within a separate tolerance, each with its
 * own hash code.
 */
using ArcGIS.Core.Geometry;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SoldeVik.TelroDor.Internal;

internal class DistanceMapPointComparer(double tolerance) : EqualityComparer<MapPoint>
{
    /// <summary>
    /// Kept squared so Equals compares squared distance without taking a square root.
    /// </summary>
    private readonly double toleranceSquared = tolerance * tolerance;

    public override bool Equals(MapPoint a, MapPoint b)
    {
        double dx = a.X - b.X;
        double dy = a.Y - b.Y;
        // The test is strictly less than: with tolerance 0.5, offsets of 0.3 and 0.4 give 0.25,
        // which is not below 0.25, so the points differ.
        return dx * dx + dy * dy < toleranceSquared;
    }

    public override int GetHashCode([DisallowNull] MapPoint p)
    {
        int hCode = 17 * 23;
        hCode = (hCode + p.X.GetHashCode()) * 23;
        hCode += p.Y.GetHashCode();
        return hCode;
    }
}

internal sealed class ElevationMapPointComparer : DistanceMapPointComparer
{
    private readonly double toleranceZ;

    public ElevationMapPointComparer(double tolerance, double toleranceZ) : base(tolerance)
    {
        this.toleranceZ = toleranceZ;
    }

    public override bool Equals(MapPoint a, MapPoint b)
    {
        return base.Equals(a, b)
            && Math.Abs(a.Z - b.Z) < toleranceZ;
    }

    public override int GetHashCode([DisallowNull] MapPoint p)
    {
        // The hash mixes the comparer's type hash with Z only, not X or Y.
        int hCode = GetType().GetHashCode() * 23;
        hCode += p.Z.GetHashCode();
        return hCode;
    }
}
