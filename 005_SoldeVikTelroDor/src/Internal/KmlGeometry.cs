/*
 * Turns a parsed XML element into the matching geometry object. CreateGeometry compares the
 * element's local name with seven decoded strings in turn, creates the first matching KmlObject
 * subclass, and has that object parse the same element. GeometryTags is a separate list of seven
 * decoded strings that callers can pass to the List-based lookups in XmlExtensions2.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal abstract class KmlGeometry : KmlObject
  {
    #region Fields

    internal static readonly List<string> GeometryTags = new List<string>
    {
      StringResourceDecoder.Decrypt("", 60691),
      StringResourceDecoder.Decrypt("", 57390),
      StringResourceDecoder.Decrypt("", 61610),
      StringResourceDecoder.Decrypt("", 63089),
      StringResourceDecoder.Decrypt("", 61631),
      StringResourceDecoder.Decrypt("", 57793),
      StringResourceDecoder.Decrypt("", 62438),
    };

    #endregion

    #region Methods

    /// <summary>
    /// Returns null for a null element or for a name that matches none of the seven branches;
    /// ElementNameEquals compares only local names, so the namespace is ignored.
    /// </summary>
    internal static KmlGeometry? CreateGeometry(XElement e)
    {
      if (e == null)
        return null;

      KmlGeometry? k = null;
      if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 59741)))
        k = new Point2();
      else if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 57480)))
        k = new LineString();
      else if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 58880)))
        k = new LinearRing();
      else if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 59062)))
        k = new Polygon3();
      else if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 58181)))
        k = new MultiGeometry();
      else if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 60329)))
        k = new KmlModel();
      else if (e.ElementNameEquals(StringResourceDecoder.Decrypt("", 61005)))
        k = new Track2();

      // Parse runs only when a branch matched, so every returned object is already filled from e.
      if (k != null)
        k.Parse(e);
      return k;
    }

    #endregion
  }
}
