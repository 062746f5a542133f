namespace SoldeVik.Algorithms.Core.Objects
{
    /// <summary>
    /// A block of grid cells: X and Y are the block's offset in cells, Pixels is indexed [row, column].
    /// </summary>
    public sealed class RasterTile
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public float[,] Pixels { get; set; }
    }
}
