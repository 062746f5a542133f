namespace SoldeVik.Algorithms.Core.Geometry
{
    /// <summary>
    /// Not used by algorithms. Provided for interoperability.
    /// </summary>
    public enum ArcOrientation
    {
        ArcClockwise = 0,
        ArcCounterClockwise = 1
    }
}
