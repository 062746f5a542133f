
namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A named value of the identified geometry, shown in the unit given.
/// </summary>
internal static class SingletonHolder189
{
    public static CoordinateValue CreateItem(string name, object value, string unit) => new CoordinateValue(name, value, unit);
}
