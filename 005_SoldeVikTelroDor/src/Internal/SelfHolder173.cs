using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder173
{
    public static List<SimpleField>.Enumerator fjgv(List<SimpleField> fields) => fields.GetEnumerator();
}
