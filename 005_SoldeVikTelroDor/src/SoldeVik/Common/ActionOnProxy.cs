/*
 * Three actions on a proxy: create, remove or get, numbered 0 to 2.
 */
namespace SoldeVik.Common
{
  public enum ActionOnProxy
  {
    Create = 0,
    Remove = 1,
    Get = 2,
  }
}
