using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A part of a GPX document that writes itself to and reads itself from XML.
/// </summary>
public interface IGpxSerializable
{
    XElement ToXml(XNamespace ns = null);

    void FromXml(XElement element);
}
