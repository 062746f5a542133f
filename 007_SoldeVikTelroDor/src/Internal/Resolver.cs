namespace SoldeVik.TelroDor.Internal;

internal static class Resolver
{
    public static PageSource ena(ActivationContext store, byte[] data) => store.ReadStorage(data);
}
