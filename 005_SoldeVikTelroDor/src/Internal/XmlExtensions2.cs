/*
 * Reads KML-style XML by local name only, ignoring namespaces. Lookups search direct children or
 * attributes by one name, a name list or a predicate. The typed getters build on FirstElement and
 * return null, or an empty string, when the child is missing. The float, double and date getters
 * add a second parse for text the first attempt rejects. GetValue hands a child element to a new
 * KmlObject so that object can parse it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
  internal static class XmlExtensions2
  {
    #region Methods

    /// <summary>
    /// Comparing LocalName lets elements match whether or not they carry the KML namespace.
    /// </summary>
    public static bool ElementNameEquals(this XElement e, string name) => e.Name.LocalName == name;
    public static bool AttributeNameEquals(this XAttribute a, string name) => a.Name.LocalName == name;
    public static XAttribute? FirstAttribute(this XElement e, Func<XAttribute, bool> predicate) => e.Attributes().FirstOrDefault(predicate);
    /// <summary>
    /// Elements() yields direct children only, so deeper descendants are never found.
    /// </summary>
    public static XElement? FirstElement(this XElement e, Func<XElement, bool> predicate) => e.Elements().FirstOrDefault(predicate);
    public static XAttribute? FirstAttribute(this XElement e, string name) => FirstAttribute(e, a => a.AttributeNameEquals(name));
    public static XElement? FirstElement(this XElement e, string name) => e.FirstElement(p => p.ElementNameEquals(name));
    public static XAttribute? FirstAttribute(this XElement e, List<string> names) => FirstAttribute(e, a => names.Contains(a.Name.LocalName));
    public static XElement? FirstElement(this XElement e, List<string> names) => e.FirstElement(p => names.Contains(p.Name.LocalName));

    public static IEnumerable<XAttribute> AllAttributes(this XElement e, Func<XAttribute, bool> predicate) => e.Attributes().Where(predicate);
    public static IEnumerable<XElement> AllElements(this XElement e, Func<XElement, bool> predicate) => e.Elements().Where(predicate);
    public static IEnumerable<XAttribute> AllAttributes(this XElement e, string name) => e.Attributes().Where(a => a.AttributeNameEquals(name));
    public static IEnumerable<XElement> AllElements(this XElement e, string name) => AllElements(e, p => p.ElementNameEquals(name));
    public static IEnumerable<XAttribute> AllAttributes(this XElement e, List<string> names) => AllAttributes(e, a => names.Contains(a.Name.LocalName));
    public static IEnumerable<XElement> AllElements(this XElement e, List<string> names) => AllElements(e, p => names.Contains(p.Name.LocalName));

    public static bool? GetBool(this XElement e, string name)
    {
      var element = e.FirstElement(name);
      if (element == null)
        return null;
      // The explicit conversion follows XML Schema boolean rules: "true" or "1" become true, and
      // other text throws instead of returning null.
      return (bool?)element;
    }

    public static int? GetInt(XElement e, string name)
    {
      var element = e.FirstElement(name);
      if (element == null)
        return null;
      // Non-integer text throws here; unlike the float and double getters there is no fallback
      // parse.
      return (int?)element;
    }

    public static float? GetFloat(XElement e, string name)
    {
      var element = e.FirstElement(name);
      if (element == null)
        return null;
      var text = element.Value;
      if (string.IsNullOrEmpty(text))
        return null;
      // First attempt uses invariant culture, so "12.5" gives 12.5.
      if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
        return value;
      // Second attempt trims, replaces a decoded string with the invariant decimal separator and
      // parses again; text failing both returns null rather than throwing.
      if (float.TryParse(text.Trim().Replace(StringResourceDecoder.Decrypt("", 57865), CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator),
        NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        return value;
      return null;
    }

    public static double? GetDouble(XElement e, string name)
    {
      var element = e.FirstElement(name);
      if (element == null)
        return null;
      var text = element.Value;
      if (string.IsNullOrEmpty(text))
        return null;
      if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
        return value;
      if (double.TryParse(text.Trim().Replace(StringResourceDecoder.Decrypt("", 61219), CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator),
        NumberStyles.Float, CultureInfo.InvariantCulture, out value))
        return value;
      return null;
    }

    /// <summary>
    /// A missing element or empty content gives string.Empty, so callers never see null.
    /// </summary>
    public static string GetString(XElement e, string name)
    {
      var element = e.FirstElement(name);
      if (element == null)
        return string.Empty;
      return element.Value ?? string.Empty;
    }

    public static DateTime? GetDateTime(XElement e, string name)
    {
      var element = e.FirstElement(name);
      if (element == null)
        return null;
      try
      {
        // The conversion accepts XML date formats and throws on others, which sends control to the
        // catch.
        return (DateTime?)element;
      }
      catch (Exception)
      {
        var text = element.Value;
        // The fallback reads the first four characters as a year and returns January 1 of that
        // year; other text gives null.
        if (!string.IsNullOrEmpty(text) && int.TryParse(text.Substring(0, 4), out var year))
          return new DateTime(year, 1, 1);
        return null;
      }
    }

    public static T FindKeyByValue<T>(Dictionary<T, string> dict, string value, T defaultKey)
    {
      // Returns defaultKey when no entry holds the value; otherwise the key of the first pair in
      // enumeration order whose value matches.
      if (!dict.ContainsValue(value))
        return defaultKey;
      return dict.First(p => p.Value == value).Key;
    }

    /// <summary>
    /// A missing child gives null; otherwise a fresh T reads the child through its own Parse.
    /// </summary>
    public static T? GetValue<T>(XElement e, string name) where T : KmlObject, new()
    {
      var element = e.FirstElement(name);
      if (element == null)
        return default;
      var item = new T();
      item.Parse(element);
      return item;
    }

    public static string TrimToLength(string text)
    {
      // Only text longer than 19 characters is cut to its first 19 and gets the two decoded
      // replacements, so a 25-character input keeps 19 characters before replacing; shorter text
      // returns unchanged.
      if (text.Length > 19)
        text = text.Substring(0, 19)
          .Replace(StringResourceDecoder.Decrypt("", 61225), StringResourceDecoder.Decrypt("", 63485))
          .Replace(StringResourceDecoder.Decrypt("", 62899), "");
      return text;
    }

    #endregion

  }
}
