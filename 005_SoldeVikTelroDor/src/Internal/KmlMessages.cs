using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Messages of the KML reader and model, read from the part's resources (their .resx is not in the project).
/// </summary>
internal static class KmlMessages
{
    private static ResourceManager resourceManager;

    internal static ResourceManager ResourceManager => resourceManager ??= new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("SoldeVik.TelroDor.Internal.KmlMessages", typeof(KmlMessages).Assembly);

    internal static CultureInfo Culture { get; set; }

    internal static string NoDirectoryAllowed => ResourceManager.GetString(nameof(NoDirectoryAllowed), Culture);

    internal static string NotKmlExtensionAllowed => ResourceManager.GetString(nameof(NotKmlExtensionAllowed), Culture);

    internal static string CannotUnZip => ResourceManager.GetString(nameof(CannotUnZip), Culture);

    internal static string KmlNotFound => ResourceManager.GetString(nameof(KmlNotFound), Culture);

    internal static string NoRootElement => ResourceManager.GetString(nameof(NoRootElement), Culture);

    internal static string FailedToParseKmlModel => ResourceManager.GetString(nameof(FailedToParseKmlModel), Culture);

    internal static string NameCannotBeNullOrEmptyInKmlField => ResourceManager.GetString(nameof(NameCannotBeNullOrEmptyInKmlField), Culture);

    internal static string DisplayNameCannotBeNullOrEmptyInKmlField => ResourceManager.GetString(nameof(DisplayNameCannotBeNullOrEmptyInKmlField), Culture);
}
