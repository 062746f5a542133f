/*
 * Holds an axis-aligned rectangle as four mutable bounds and presents it to the Geometry contract
 * as an envelope with four corners. Expand grows or shrinks it in place, by absolute margins or by
 * scale factors, and a shrink never makes min pass max.
 */
using System;
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Envelope3 : Geometry
    {
        private double xMin;

        private double xMax;

        private double yMin;

        private double yMax;

        /// <summary>
        /// Bounds are stored as given, with no check that xMin ≤ xMax or yMin ≤ yMax.
        /// </summary>
        public Envelope3(double xMin, double xMax, double yMin, double yMax)
        {
            this.xMin = xMin;
            this.xMax = xMax;
            this.yMin = yMin;
            this.yMax = yMax;
        }

        #region Properties
        public double XMin
        {
            get { return this.xMin; }
            set { this.xMin = value; }
        }

        public double XMax
        {
            get { return this.xMax; }
            set { this.xMax = value; }
        }

        public double YMin
        {
            get { return this.yMin; }
            set { this.yMin = value; }
        }

        public double YMax
        {
            get { return this.yMax; }
            set { this.yMax = value; }
        }

        public override GeometryKind GeometryType
        {
            get { return GeometryKind.Envelope; }
        }

        public override int PointCount
        {
            get { return 4; }
        }

        public override MapPoint2[] Points
        {
            get
            {
                // Each call builds new corner points, so editing them leaves the bounds unchanged;
                // corners run (XMin,YMin), (XMax,YMin), (XMax,YMax), (XMin,YMax).
                return new[] { new MapPoint2(this.XMin, this.YMin), new MapPoint2(this.XMax, this.YMin), new MapPoint2(this.XMax, this.YMax), new MapPoint2(this.XMin, this.YMax) };
            }
        }
        #endregion

        public void Expand(double extentWidth, double extentHeight, bool scale)
        {
            var x0 = this.XMin;
            var y0 = this.YMin;
            var x1 = this.XMax;
            var y1 = this.YMax;

            var w = x1 - x0;
            var h = y1 - y0;

            // If scale is true, extentWidth and extentHeight are multipliers
            if (scale)
            {
                // A factor becomes a per-side margin of half the extra size: for w = 10 and factor
                // 1.5 the margin is 0.5 × 0.5 × 10 = 2.5, giving width 15.
                extentWidth = (extentWidth - 1.0) * 0.5 * w;
                extentHeight = (extentHeight - 1.0) * 0.5 * h;
            }

            // A negative margin that would remove the whole width collapses both ends to the
            // midpoint instead of swapping them: for w = 4 and margin −3, 4 ≤ 6, so both become
            // the centre.
            if (extentWidth < 0 && w <= 2.0 * Math.Abs(extentWidth))
            {
                x0 = x1 = (x0 + x1) * 0.5;
            }
            else
            {
                x0 -= extentWidth;
                x1 += extentWidth;
            }

            if (extentHeight < 0 && h <= 2.0 * Math.Abs(extentHeight))
            {
                y0 = y1 = (y0 + y1) * 0.5;
            }
            else
            {
                y0 -= extentHeight;
                y1 += extentHeight;
            }

            this.XMin = x0;
            this.YMin = y0;
            this.XMax = x1;
            this.YMax = y1;
        }
    }
}
