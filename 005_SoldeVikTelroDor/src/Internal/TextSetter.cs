using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets an output parameter from its text: opens the path.
/// </summary>
internal static class TextSetter
{
    public static Task SetAsText(IDatasetSource parameter, string path) => parameter.OpenAsync(path);
}
