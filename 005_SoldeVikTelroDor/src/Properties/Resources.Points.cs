// Members of the resource class that the point tools (disperse points, random sampling, sort features) and their workers read and no designer
// file of the part holds; the resources are absent, so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string ExecutingProgressorInitialize => ResourceLookup.GetString(nameof(ExecutingProgressorInitialize), resourceCulture);
        internal static string DispersePoints_ReadingPoints => ResourceLookup.GetString(nameof(DispersePoints_ReadingPoints), resourceCulture);
        internal static string DispersePoints_GroupingPoints => ResourceLookup.GetString(nameof(DispersePoints_GroupingPoints), resourceCulture);
        internal static string DispersePoints_ApplyingChanges => ResourceLookup.GetString(nameof(DispersePoints_ApplyingChanges), resourceCulture);
        internal static string AddingFieldMessage => ResourceLookup.GetString(nameof(AddingFieldMessage), resourceCulture);
        internal static string SortingFeatures => ResourceLookup.GetString(nameof(SortingFeatures), resourceCulture);
        internal static string SortingRows => ResourceLookup.GetString(nameof(SortingRows), resourceCulture);
        internal static string GeneratingRandomPoints => ResourceLookup.GetString(nameof(GeneratingRandomPoints), resourceCulture);
        internal static string DeletingExistingOutput => ResourceLookup.GetString(nameof(DeletingExistingOutput), resourceCulture);
        internal static string CreatingOutput => ResourceLookup.GetString(nameof(CreatingOutput), resourceCulture);
        internal static string RelatedRowsDescription => ResourceLookup.GetString(nameof(RelatedRowsDescription), resourceCulture);
    }
}
