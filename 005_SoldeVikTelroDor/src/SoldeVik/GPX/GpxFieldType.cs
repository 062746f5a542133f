/*
 * Four GPX field data types: string, integer, double and date-time, numbered 0 to 3.
 */
namespace SoldeVik.GPX
{
  public enum GpxFieldType
  {
    String = 0,
    Integer = 1,
    Double = 2,
    DateTime = 3,
  }
}
