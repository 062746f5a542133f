using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    // The update notes' state for this session (TelroDorModule.CheckUpdateInfo): shown once, while a map view is active.
    internal static class Once
    {
        private static ProjectMetadata s_releaseNotes;

        public static bool IsMapViewActive => MapView.Active != null;

        public static bool CanShowUpdateNotes => UpdateNotes == null;

        public static string UpdateNotes { get; set; }

        // The release notes that the update notifications handed over, if any.
        public static ProjectMetadata ReleaseNotes { set => s_releaseNotes = value; }

        public static bool TryGetReleaseNotes(out ProjectMetadata releaseNotes)
        {
            releaseNotes = s_releaseNotes;
            return releaseNotes != null;
        }
    }
}
