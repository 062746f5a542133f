namespace SoldeVik.Algorithms.Core.Geometry
{
    public sealed class Envelope : Geometry
    {
        /// <summary>
        /// The X range, then the Y range.
        /// </summary>
        public Envelope(double xMin, double xMax, double yMin, double yMax)
        {
            XMin = xMin;
            XMax = xMax;
            YMin = yMin;
            YMax = yMax;
        }

        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }

        public override GeometryType GeometryType
        {
            get { return GeometryType.Envelope; }
        }

        public override int PointCount
        {
            get { return 4; }
        }

        /// <summary>
        /// The corners, anticlockwise from (XMin, YMin).
        /// </summary>
        public override Point[] Points
        {
            get { return new[] { new Point(XMin, YMin), new Point(XMax, YMin), new Point(XMax, YMax), new Point(XMin, YMax) }; }
        }
    }
}
