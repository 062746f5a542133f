using System.ComponentModel;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the description and display name a field is marked with.
/// </summary>
internal static class FieldInfoExtensions
{
    public static string? GetDescription(this FieldInfo field) => field.GetCustomAttribute<DescriptionAttribute>()?.Description;

    public static string? GetDisplayName(this FieldInfo field) => field.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName;
}
