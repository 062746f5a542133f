using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal;

internal static class aoqa
{
    public static TypeConverter fdfs() => new Int32LookupConverter();
}
