namespace SoldeVik.Algorithms.Core.Tools.ConcaveHull
{
    /// <summary>
    /// Specify concave hull cut-off mode.
    /// Concave hull cut-off modes:
    /// 1 = alpha values are absolute,
    /// 2 = alpha values are relative and difer by factor 10 (e.g. alpha is MAX*0.00001, MX*0.0001, MAX*0.001, MAX*0.01, MAX*0.1),
    /// where MAX is a max sized path in DT.
    /// </summary>
    public enum CutOffMode
    {
        Absolute = 1,
        Relative = 2
    }
}
