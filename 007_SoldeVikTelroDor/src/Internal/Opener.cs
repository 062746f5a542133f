namespace SoldeVik.TelroDor.Internal;

internal static class Opener
{
    public static RecordCursor enu(ActivationContext store, byte[] data) => store.Request(data);
}
