using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ImportBinder
{
    public static List<SimpleField> ehfk(KmlSchema schema) => schema.Fields;
}
