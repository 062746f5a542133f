using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The licensing engine's store of licence records and check times.
/// </summary>
internal interface ActivationContext
{
    string Read(string key);

    void Write(string key, string value);

    DateTime GetExpiry(string id);

    int GetResultCode();

    LicenseDetails[] ListKeys(string first, string second, int count);

    ActivationResult Activate(string activationKey, string releaseKey, byte[] payload, string code, int number);

    void Register(string key, NativeHandle handle, RegistrationMode mode);

    void Unregister(string key, NativeHandle handle);

    RecordCursor Request(byte[] data);

    NativeHandle ReadRecord(byte[] data);

    PageSource ReadStorage(byte[] data);

    int Register(string code, NativeHandle license, string category, string label, string identifier, string path, double time);
}
