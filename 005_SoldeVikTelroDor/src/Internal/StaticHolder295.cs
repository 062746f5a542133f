using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// How a parameter's field may be edited.
/// </summary>
internal static class StaticHolder295
{
    public static XtParameterEditingType cwui(ParameterDescription description) => description.EditingTypes;
}
