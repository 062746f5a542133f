namespace SoldeVik.TelroDor.Internal;

internal static class ParameterValueSetter
{
    public static void AddHostParameter(IParameter parameter, IParameter hostParameter) => parameter.AddHostParameter(hostParameter);

    public static void SetDependency(IParameter parameter, IParameter hostParameter) => parameter.AddHostParameter(hostParameter);

    public static void SetSource(IParameter parameter, IParameter hostParameter) => parameter.AddHostParameter(hostParameter);
}
