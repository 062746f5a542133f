using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class awr
{
    public static XElement gta(XNamespace ns, string name, object value) => new XElement(ns + name, value);
}
