namespace SoldeVik.Algorithms.Core.Tools.Utilities
{
    /// <summary>
    /// C# bool(int percents) Cancellation Tracker Delegate
    /// </summary>
    /// <param name="percents">Processing percents done</param>
    /// <returns>True for continue, false for cancellation from XTools side.</returns>
    public delegate bool CancellationDelegate(int percents);
}
