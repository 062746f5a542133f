/*
 * Converters that turn settings values into RegistryValueEntry objects (a value plus its
 * RegistryValueKind) and back again, each through the same pair of IValueConverter2 methods. Most
 * store their value as text. On the read side they return null when the entry, its value or its
 * text is missing, empty or cannot be parsed, so callers can tell an absent setting from a real
 * one. The culture and spatial reference converters catch ArgumentException, log it through
 * SingletonHolder0275 and return null rather than throw.
 */
#nullable disable
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Globalization;
using SoldeVik.TelroDor.Objects.Geometry;
namespace SoldeVik.TelroDor.Internal
{
  internal sealed class BoolConverter : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      // The value picks which of two decoded resource strings is stored; the numeric ids select
      // the text.
      string str = (bool) value ? StringResourceDecoder.Decrypt("", 60636) : StringResourceDecoder.Decrypt("", 60632);
      return new RegistryValueEntry { Value = (object) str, ValueKind = RegistryValueKind.String };
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str1 = (value != null ? value.Value : (object) null) as string;
      if (!string.IsNullOrEmpty(str1))
      {
        string str2 = str1;
        // Any nonempty text reads as true unless it matches, ignoring case, the decoded resource
        // string for this id; missing or empty text gives null, not false.
        return (object) (bool?) !StringComparer.OrdinalIgnoreCase.Equals(str2, StringResourceDecoder.Decrypt("", 63731));
      }
      return (object) null;
    }
  }

  internal sealed class ColorConverter : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      Color color = (Color) value;
      // ToArgb packs alpha, red, green and blue into one int, so opaque red becomes -65536
      // (0xFFFF0000).
      RegistryValueEntry registryValue = new RegistryValueEntry { Value = (object) color.ToArgb(), ValueKind = RegistryValueKind.String };
      return registryValue;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str = (value != null ? value.Value : (object) null) as string;
      if (str == null)
        return (object) null;
      int argb;
      // Reading expects the packed ARGB int as decimal text; any other text gives null.
      return int.TryParse(str, out argb) ? (object) Color.FromArgb(argb) : (object) null;
    }
  }

  internal sealed class CultureConverter : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      CultureInfo cultureInfo = value as CultureInfo;
      if (cultureInfo != null)
      {
        // A specific culture is stored under its parent's name, so "de-DE" is saved as "de"; a
        // neutral culture is stored as it is.
        RegistryValueEntry registryValue = new RegistryValueEntry { Value = (object) (cultureInfo.IsNeutralCulture ? cultureInfo.Name : cultureInfo.Parent.Name), ValueKind = RegistryValueKind.String };
        return registryValue;
      }
      return (RegistryValueEntry) null;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str = (value != null ? value.Value : (object) null) as string;
      if (!string.IsNullOrEmpty(str))
      {
        try
        {
          CultureInfo cultureInfo = new CultureInfo(str);
          // A neutral name read back is widened with CreateSpecificCulture, so "de" comes back as
          // "de-DE"; an unknown name throws CultureNotFoundException, an ArgumentException
          // subclass, which the catch below handles.
          return cultureInfo.IsNeutralCulture ? (object) CultureInfo.CreateSpecificCulture(cultureInfo.Name) : (object) cultureInfo;
        }
        catch (ArgumentException ex)
        {
          SingletonHolder0275.LogException(ex);
        }
      }
      return (object) null;
    }
  }

  internal sealed class DoubleConverter2 : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      string str = string.Empty;
      if (value != null)
        str = ((double) value).ToString((IFormatProvider) CultureInfo.InvariantCulture);
      RegistryValueEntry registryValue = new RegistryValueEntry { Value = (object) str, ValueKind = RegistryValueKind.String };
      return registryValue;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str = (value != null ? value.Value : (object) null) as string;
      double result;
      // NumberStyles.Any also accepts thousands separators, currency symbols and exponents such as
      // "1e3".
      if (!string.IsNullOrEmpty(str) && double.TryParse(str, NumberStyles.Any, (IFormatProvider) CultureInfo.InvariantCulture, out result))
        return (object) result;
      return (object) null;
    }
  }

  internal sealed class EnumConverter2 : IValueConverter2
  {
    private readonly Type enumType;

    internal EnumConverter2(Type t)
    {
      this.enumType = t;
    }

    public RegistryValueEntry ConvertToValue(object value)
    {
      Enum @enum = value as Enum;
      // The enum is stored boxed with DWord kind; reading depends on the enumType given to the
      // constructor.
      RegistryValueEntry registryValue = new RegistryValueEntry { Value = (object) @enum, ValueKind = RegistryValueKind.DWord };
      return registryValue;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      // Unlike the other converters there is no null check, so value and value.Value must be
      // non-null and hold an integral value or enum of that type.
      return Enum.ToObject(this.enumType, value.Value);
    }
  }

  internal sealed class IntConverter : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      string str = string.Empty;
      if (value != null)
        str = ((int) value).ToString((IFormatProvider) CultureInfo.InvariantCulture);
      RegistryValueEntry registryValue = new RegistryValueEntry { Value = (object) str, ValueKind = RegistryValueKind.String };
      return registryValue;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str = (value != null ? value.Value : (object) null) as string;
      int result;
      if (!string.IsNullOrEmpty(str) && int.TryParse(str, out result))
        return (object) result;
      return (object) null;
    }
  }

  internal sealed class SpatialReferenceConverter : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      object str = (object) "";
      ISpatialReference spatialReference = value as ISpatialReference;
      if (spatialReference != null)
      {
        int wkid = spatialReference.WkId;
        // A WKID of 0 means no well-known id, so the full WKT text is stored; WKID 4326 is stored
        // as "4326", and a non-reference value as empty text.
        str = wkid == 0 ? (object) spatialReference.Wkt : (object) wkid.ToString();
      }
      RegistryValueEntry registryValue = new RegistryValueEntry { Value = str, ValueKind = RegistryValueKind.String };
      return registryValue;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str = (value != null ? value.Value : (object) null) as string;
      if (string.IsNullOrEmpty(str))
        return (object) null;
      try
      {
        int wkid;
        // Numeric text is tried first, so a stored id is never parsed as WKT.
        if (int.TryParse(str, out wkid))
          return (object) SpatialReferenceFactory.Instance.CreateFromWkid(wkid);
        return (object) SpatialReferenceFactory.Instance.CreateFromWkt(str);
      }
      catch (ArgumentException ex)
      {
        SingletonHolder0275.LogException(ex);
        return (object) null;
      }
    }
  }

  internal sealed class StringConverter2 : IValueConverter2
  {
    public RegistryValueEntry ConvertToValue(object value)
    {
      string str = (string) value;
      RegistryValueEntry registryValue = new RegistryValueEntry { Value = (object) str, ValueKind = RegistryValueKind.String };
      return registryValue;
    }

    public object ConvertToObject(RegistryValueEntry value)
    {
      string str = (value != null ? value.Value : (object) null) as string;
      // Empty text reads back as null, the same as a missing entry.
      return !string.IsNullOrEmpty(str) ? (object) str : (object) null;
    }
  }
}
