namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A handle the native licensing engine hands back; its operations are the members the callers use.
/// </summary>
internal interface NativeHandle
{
    bool IsValid();
}
