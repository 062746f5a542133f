namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder4934
    {
        public static bool xuw(PinnedSnapshotWriter.ProgressCallback callback, int percents) => callback(percents);
    }
}
