/*
 * Outcome of an activation request: OK, or why the licence server refused it.
 */
namespace ObriNo.Licensing.Core
{
    public enum ActivationError
    {
        OK = 0,
        ActivationNumberExceeded = 1,
        CDKeyNotFound = 2,
        CDKeyOrUserBlocked = 3,
        IPBlocked = 4,
        MaintenanceExpired = 5,
        VersionNotFound = 6,
        ConnectionFailed = 7,
        ShippingClientNotDefined = 8,
        HostIDRequired = 9,
        Unknown = 10
    }
}
