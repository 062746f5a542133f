using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Tells whether an editing type holds a flag.
/// </summary>
internal static class SingletonHolder3535
{
    public static bool HasFlag(XtParameterEditingType value, XtParameterEditingType flag) => value.HasFlag(flag);
}
