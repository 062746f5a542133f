using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class XElementBuilder
{
    public static XElement Create(XNamespace ns, string name) => GpxXml.CreateElementInNamespace(ns, name);
}
