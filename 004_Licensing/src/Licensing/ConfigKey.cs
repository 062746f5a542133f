/*
 * Numbers the stored settings, covering user and license details, address fields, proxy connection
 * settings and the language. Numbering starts at 1, so a zero default matches no key.
 */
namespace Licensing
{
    internal enum ConfigKey
    {
        UserName = 1,

        Email = 2,

        LicenseKey = 3,

        ProductVersion = 4,

        MachineId = 5,

        ActivationDate = 6,

        ExpirationDate = 7,

        ActivationCode = 8,

        Edition = 9,

        CompanyName = 10,

        Address = 11,

        City = 12,

        Country = 13,

        Phone = 14,

        ProxyHost = 15,

        ProxyPort = 16,

        ProxyUser = 17,

        ProxyPassword = 18,

        Language = 19
    }
}
