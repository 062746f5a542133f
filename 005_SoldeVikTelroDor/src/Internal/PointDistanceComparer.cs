using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    #region equality comparers

    /// <summary>
    /// Compare two points by horizontal threshold value (x,y)
    /// </summary>
    internal class PointDistanceComparer : MapPointComparerBase
    {
        private readonly double hthr2;

        public override bool Equals(MapPoint a, MapPoint b)
        {
            double dx = a.X - b.X;
            double dy = a.Y - b.Y;

            return dx * dx + dy * dy < hthr2;
        }

        public override int GetHashCode([DisallowNull] MapPoint a)
        {
            unchecked
            {
                int hc = 17 * 23;
                double val = a.X; hc = (hc + val.GetHashCode()) * 23;
                val = a.Y; hc = (hc + val.GetHashCode());
                return hc;
            }
        }

        public PointDistanceComparer(double hthr)
        {
            this.hthr2 = hthr * hthr;
        }
    }

    /// <summary>
    /// Compare two points by horizontal (x,y) and vertical (z) threshold values
    /// <para>Points with NaN values are *not* considered equal</para>
    /// </summary>
    internal sealed class PointFilteredComparer : PointDistanceComparer
    {
        private readonly double vthr;

        public override bool Equals(MapPoint a, MapPoint b)
        {
            return base.Equals(a, b) && Math.Abs(a.Z - b.Z) < vthr;
        }

        public override int GetHashCode([DisallowNull] MapPoint a)
        {
            unchecked
            {
                int hc = base.GetHashCode() * 23;
                double val = a.Z; hc += val.GetHashCode();
                return hc;
            }
        }

        public PointFilteredComparer(double hthr, double vthr)
            : base(hthr)
        {
            this.vthr = vthr;
        }
    }

    internal sealed class PixelGrid
    {
        private readonly int XDim;
        private readonly int YDim;
        private readonly Envelope extent;

        public Int32 Width => XDim;
        public Int32 Height => YDim;
        public Envelope Extent => extent;

        public ValueTuple<int, int> ToPixel(double x, double y)
        {
            double i = (x - extent.XMin) / extent.Width * XDim;
            double j = (-y + extent.YMax) / extent.Height * YDim;

            return ((int)Math.Floor(i), (int)Math.Floor(j));
        }

        public ValueTuple<double, double> ToMapCoordinates(int i, int j)
        {
            const double SX = 0.5, SY = 0.5;
            double x = (i + SX) * extent.Width / XDim + extent.XMin;
            double y = extent.YMax - (j + SY) * extent.Height / YDim;
            return (x, y);
        }

        public PixelGrid(int w, int h, Envelope ext)
        {
            this.XDim = w;
            this.YDim = h;
            this.extent = ext;
        }
    }
    #endregion

    /// <summary>
    /// Extension methods that are *only* available to ArcGIS Pro code
    /// </summary>
    internal static class SymbolExtensions
    {
        /// <summary>
        /// Return a displayable symbol reference
        /// <para> A CIMSymbol cannot be displayed without first creating a CIMSymbolReference
        /// and passing that on in a CIMGraphic or similar CIM structure.</para>
        /// </summary>
        public static CIMSymbolReference ToSymbolReference(this CIMSymbol s)
        {
            var r = new CIMSymbolReference();
            r.Symbol = s; return r;
        }

        /// <summary>
        /// Retrieve the color from a CIMPointSymbol, CIMLineSymbol but not a CIMPolygonSymbol
        /// </summary>
        public static CIMColor? GetSymbolColor(this CIMSymbol s)
        {
            var tmp = new List<CIMColor>();
            s.ColorWithSymbolCheck(false, tmp);
            return tmp.Count == 1 ? tmp[0] : null;
        }

        /// <summary>
        /// Set the color in a CIMPointSymbol, CIMLineSymbol but not a CIMPolygonSymbol
        /// </summary>
        public static void SetSymbolColor(this CIMSymbol s, CIMColor c) => s.SetColorWithSymbolCheck(false, c);

        /// <summary>
        /// Retrieve the color of a CIMPolygonSymbol
        /// </summary>
        public static CIMColor? GetPolygonColor(this CIMPolygonSymbol s)
        {
            var tmp = new List<CIMColor>();
            s.ColorWithSymbolCheck(true, tmp);
            return tmp.Count == 1 ? tmp[0] : null;
        }

        /// <summary>
        /// Size as defined by MarkerElement.GetSize, LineElement.GetSize, and PolygonElement.GetPolygon
        /// depending on the symbol type
        /// </summary>
        public static double GetSize(this CIMSymbol s)
            => s.SizeWithSymbolCheck();
    }
}
