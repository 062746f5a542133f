/*
 * Extends the grouping settings with a numeric ratio and two flags, all plain auto-properties that
 * default to zero and false.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TransformOptions : GroupingSettings
    {
        public double Ratio
        {
            get;
            set;
        }

        public bool IsReversed
        {
            get;
            set;
        }

        public bool IsClosed
        {
            get;
            set;
        }
    }
}
