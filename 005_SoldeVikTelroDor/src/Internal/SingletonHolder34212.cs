namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder34212
{
    public static ValidationResultList dyio() => new ValidationResultList();
}
