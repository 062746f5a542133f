/*
 * Client contract that returns the settings service, the ILicenseService2 service, native handles
 * by index, the license status and an error code, each tagged with a KeyId.
 */
namespace Licensing
{
    public interface ILicenseClient
    {
        [KeyId(0)]
        ILicenseService GetSettings();

        [KeyId(1)]
        ILicenseService2 GetService();

        [KeyId(2)]
        System.IntPtr GetHandle(int index);

        [KeyId(3)]
        void SetHandle(System.IntPtr handle);

        [KeyId(4)]
        LicenseStatus GetStatus();

        [KeyId(5)]
        int GetErrorCode();
    }
}
