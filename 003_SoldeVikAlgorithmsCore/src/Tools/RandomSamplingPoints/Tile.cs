/*
 * One grid cell: its sampling envelope, its state against the polygon, its current point, and
 * whether that point lies inside.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    using Geometry;

    public sealed class Tile
    {
        public Envelope Envelope { get; set; }

        public TileState State { get; set; }

        public Point Point { get; set; }

        public bool Valid { get; set; }
    }
}
