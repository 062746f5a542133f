/*
 * Converts a DateTime to a count of 600-second steps measured against the 1970 UTC epoch and back
 * again, keeps two key paths and a lock object, and holds three integer code arrays alongside a
 * nested inclusive threshold check.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RegistryTimestampStore
    {
        private const int SecondsPerUnit = 600;

        private int ToTimestamp(System.DateTime value)
        {
            System.TimeSpan elapsed = StaticInstanceHolder164.cqig(StaticInstanceHolder121.cqey(ref value), new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc));
            // The helper result is cast to int before the integer division by 600, so any
            // remainder is dropped; for example, 1799 becomes 2.
            return (int)SingletonHolder3235.coes(ref elapsed) / 600;
        }

        private System.DateTime FromTimestamp(int value)
        {
            System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            return StaticInstanceHolder238.cqny(ref epoch, value * 600);
        }

        private readonly string registryKeyPath = StringResourceDecoder.Decrypt("", 61231);
        private readonly object syncRoot = StaticInstanceHolder246.cqoo();
        internal int[] FirstTierCodes = new int[]{5};
        internal int[] SecondTierCodes = new int[]{30, 7};
        internal int[] ThirdTierCodes = new int[]{30, 7};
        private readonly string policyKeyPath = StringResourceDecoder.Decrypt("", 59344);

        internal sealed class ThresholdFilter
        {
            public int Threshold;

            internal bool IsWithinLimit(int value)
            {
                // The bound is inclusive, so with Threshold 5 a value of 5 passes and 6 fails.
                return value <= Threshold;
            }
        }
    }
}
