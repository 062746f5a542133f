using System.Reflection;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot217
{
    public static Assembly coys() => Assembly.GetExecutingAssembly();
}
