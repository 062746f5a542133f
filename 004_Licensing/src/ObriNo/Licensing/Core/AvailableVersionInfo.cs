/*
 * One product version the licence server lists (ILicenseService.GetAvailableVersions). No member
 * of it is read.
 */
namespace ObriNo.Licensing.Core
{
    public sealed class AvailableVersionInfo
    {
    }
}
