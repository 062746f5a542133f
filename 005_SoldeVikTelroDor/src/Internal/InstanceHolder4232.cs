using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4232
{
    public static List<KmlSchema> eemy(Document document) => document.Parts;
}
