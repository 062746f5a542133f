namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A handle the native licensing engine hands back for iterating its records; its operations are the members the callers use.
/// </summary>
internal interface RecordCursor
{
    NativeHandle GetData();
}
