using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static class asx
{
    public static XNamespace glm(string uri) => XNamespace.Get(uri);
}
