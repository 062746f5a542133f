/*
 * Four licensing enums: component usage, storage scope, license type and license usage type.
 */
namespace ObriNo.Licensing.Core
{
  public enum ComponentUsage
  {
    None = 0,
    License = 1,
    Maintenance = 2,
  }

  public enum LicenseStorage
  {
    Undefined = 0,
    Memory = 1,
    Local = 2,
    Global = 3,
  }

  public enum LicenseType
  {
    /// <summary>
    /// LicenseType starts at 1, so its default value 0 names no member.
    /// </summary>
    Demo = 1,
    Trial = 2,
    Single = 3,
    Corporate = 4,
    Floating = 5,
  }

  public enum LicenseUsageType
  {
    None = 0,
    Perpetual = 1,
    Subscription = 2,
    Trial = 3,
  }
}
