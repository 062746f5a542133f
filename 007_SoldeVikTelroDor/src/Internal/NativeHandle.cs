using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A handle the native licensing engine hands back; its operations are the members the callers use.
/// </summary>
internal interface NativeHandle
{
    object GetValue(int id);

    Guid GetId();

    string GetName();

    int GetKind(string text);

    int GetMode();

    object Lookup(string key);

    byte[] Transform(byte[] data);

    void Save(string name, byte[] data, PageSource context);

    bool IsValid();
}
