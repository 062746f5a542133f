using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The native licensing engine's store of licence records and check times.
    /// </summary>
    internal interface IRecord
    {
        [StatusCode(0)]
        DateTime GetExpiry(string id);

        [StatusCode(1)]
        LicenseInfo2[] ListKeys(string key, string version, int timeout);

        [StatusCode(2)]
        LicenseInfo Activate(string activationKey, string licenseKey, string versionId, string version, int timeout);

        [StatusCode(3)]
        void Register(string key, DataSource record, SaveOptions options);

        [StatusCode(4)]
        void Unregister(string key, DataSource record);

        [StatusCode(5)]
        DataSource ReadRecord(byte[] data);

        [StatusCode(6)]
        DataSource[] ListRecords(string key);

        [StatusCode(7)]
        string Read(string key);

        [StatusCode(8)]
        void Write(string key, string value);
    }
}
