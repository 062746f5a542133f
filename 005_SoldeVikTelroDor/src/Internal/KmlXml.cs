/*
 * Builds elements in the KML 2.2 namespace unless a caller passes its own, and holds date and time
 * format patterns. Element creation goes through the GetElement overloads; attributes come from
 * CreateAttribute.
 */
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal static class KmlXml
  {
    #region Fields

    internal const string KmlNamespaceUri = "http://www.opengis.net/kml/2.2";
    internal const string DateFormat = "yyyy-MM-dd";
    internal const string TimeFormat = "HH:mm:ss";

    #region Private Fields

    /// <summary>
    /// The namespace object is created once and shared by every GetElement call.
    /// </summary>
    private static readonly XNamespace _ns = XNamespace.Get(KmlNamespaceUri);

    #endregion

    #endregion

    #region Properties

    internal static XNamespace KmlNamespace => _ns;

    #endregion

    #region Methods

    /// <summary>
    /// Attributes get no namespace, unlike the elements built below.
    /// </summary>
    internal static XAttribute CreateAttribute(string name, object? value) => new XAttribute(name, value);

    internal static XElement? GetElement(string name) => new XElement(KmlNamespace + name);

    /// <summary>
    /// A null ns falls back to KmlNamespace, so passing null behaves like the overload without ns;
    /// the result is never null despite the nullable return type.
    /// </summary>
    internal static XElement? GetElement(XNamespace? ns, string name) => new XElement(((ns == null) ? KmlNamespace : ns) + name);

    internal static XElement? GetElement(string name, object? value) => new XElement(KmlNamespace + name, value);

    internal static XElement? GetElement(XNamespace? ns, string name, object? value) => new XElement(((ns == null) ? KmlNamespace : ns) + name, value);

    #endregion
  }
}
