/*
 * Holds two mutable booleans, snap and reversed, which AlignmentSerializer packs as bit flags into
 * its header's third value.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignmentFlags
    {
        private bool isSnapEnabled;
        public bool IsSnapEnabled
        {
            get { return isSnapEnabled; }
            set { isSnapEnabled = value; }
        }
        private bool isReversed;
        public bool IsReversed
        {
            get { return isReversed; }
            set { isReversed = value; }
        }
    }
}
