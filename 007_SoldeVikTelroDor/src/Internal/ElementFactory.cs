using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class ElementFactory
{
    public static XElement Create(XNamespace ns, string name, object value) => GpxXml.CreateElementWithValueInNamespace(ns, name, value);
}
