/*
 * Static state shared across the licensing code: a client, a native loader, a seed, an attempt
 * counter with RetryLimit set to 50, and a buffer, all starting null or zero.
 */
namespace Licensing
{
    internal static class LicenseRuntime
    {
        private static ILicenseClient client = null;

        private static readonly int seed = 0;

        private static ae nativeLoader = null;

        private static int attempts = 0;

        private const int RetryLimit = 50;

        private static readonly byte[] buffer = null;

        private sealed class Segment
        {
            public byte[] FirstData;

            public int FirstLength;

            public byte[] SecondData;

            public int SecondLength;
        }
    }
}
