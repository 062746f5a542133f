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
}
