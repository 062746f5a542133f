/*
 * Three tile states, inside, outside or intersecting, with implicit values 0 to 2.
 */
namespace SoldeVik.Algorithms.Core.Tools.RandomSamplingPoints
{
    public enum TileState
    {
        Inside,
        Outside,
        Intersect
    }
}
