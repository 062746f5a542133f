namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2333
{
    public static bool ermb(LinearUnitParameter parameter) => parameter.IsChanged;
}
