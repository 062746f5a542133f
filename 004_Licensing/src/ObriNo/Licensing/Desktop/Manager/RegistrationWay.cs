/*
 * Chooses how a licence is registered; None, value zero, is the default.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using System;

    [Serializable]
    public enum RegistrationWay
    {
        None = 0,
        WithCDKey = 1,
        WithLicenseCode = 2
    }
}
