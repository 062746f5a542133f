/*
 * A plain mutable record of an alignment outcome: a validity flag, the source envelope, a
 * CompressionKind state and the resulting MapPoint2; nothing here sets or checks these fields.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignmentResult
    {
        /// <summary>
        /// Stays false until a caller sets it.
        /// </summary>
        private bool valid;
        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }
        private Envelope3 source;
        public Envelope3 Source
        {
            get { return source; }
            set { source = value; }
        }
        private CompressionKind state;
        public CompressionKind State
        {
            get { return state; }
            set { state = value; }
        }
        private MapPoint2 result;
        public MapPoint2 Result
        {
            get { return result; }
            set { result = value; }
        }
    }
}
