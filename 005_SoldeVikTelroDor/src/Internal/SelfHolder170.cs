using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder170
{
    public static int fjgp(List<SimpleField> fields) => fields.Count;
}
