namespace SoldeVik.TelroDor.Internal;

internal static class ParameterListBuilder
{
    public static void Add(NamedItemCollection parameters, IParameter parameter) => parameters.Add(parameter);
}
