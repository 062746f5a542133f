using System.Runtime.InteropServices;

namespace SoldeVik.Algorithms.Core
{
    /// <summary>
    /// Structure used to inform about an intersection situation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IntersectResult
    {
        public uint cIntersects;
        public uint tangentBits;
        public uint overlap;
        public uint embeddedIdentical;
    }
}
