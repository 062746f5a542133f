/*
 * Lists the license states. Unknown is zero, so an unset value reads as Unknown.
 */
namespace Licensing
{
    public enum LicenseStatus
    {
        Unknown = 0,

        Active = 1,

        Expired = 2,

        Blocked = 3,

        Suspended = 4
    }
}
