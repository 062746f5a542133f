// Members of the resource class that multi renaming reads and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string RenamingProgressMessage => ResourceLookup.GetString(nameof(RenamingProgressMessage), resourceCulture);
        internal static string RenamingErrorMessage => ResourceLookup.GetString(nameof(RenamingErrorMessage), resourceCulture);
        internal static string ErrorCaption => ResourceLookup.GetString(nameof(ErrorCaption), resourceCulture);
        internal static string RenamingUndoQuestion => ResourceLookup.GetString(nameof(RenamingUndoQuestion), resourceCulture);
        internal static string RenamingUndoCaption => ResourceLookup.GetString(nameof(RenamingUndoCaption), resourceCulture);
    }
}
