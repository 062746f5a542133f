/*
 * Describes the field types a domain can hold and how they relate to the wider field-type enum,
 * and strips or checks text against the characters a geodatabase rejects. The static constructor
 * builds every lookup table once, and the public properties hand out those same shared instances.
 * TextValidator takes its character list from the geodatabase it is given and uses it for both
 * checking and cleaning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal
{
  internal static class DomainFieldExtensions
  {
    private static readonly IList<DomainFieldType> domainFieldTypes;
    private static readonly Dictionary<DomainFieldType, object> defaultValues;
    private static readonly Dictionary<DomainFieldType, object> minValues;
    private static readonly Dictionary<DomainFieldType, object> maxValues;
    private static readonly HashSet<SoldeVik.TelroDor.Objects.Data.FieldType> allowedFieldTypes;
    private static readonly HashSet<SoldeVik.TelroDor.Objects.Data.FieldType> disallowedFieldTypes;

    static DomainFieldExtensions()
    {
      // Every member of the enum is listed, but the default, min and max tables below cover only
      // the members named in them, so lookups for any other member fail.
      domainFieldTypes = Enum.GetValues<DomainFieldType>().ToList();
      // Dates default to fzr.OLEBase at midnight, while DateOnly uses fzr.OLEBase itself, so the
      // two defaults fall on the same day.
      DateTime oleBase = fzr.OLEBase.ToDateTime(TimeOnly.MinValue);
      defaultValues = new Dictionary<DomainFieldType, object>
      {
        [DomainFieldType.SmallInteger] = (short) 0, [DomainFieldType.Integer] = 0, [DomainFieldType.BigInteger] = 0L,
        [DomainFieldType.Single] = 0f, [DomainFieldType.Double] = 0d, [DomainFieldType.String] = string.Empty,
        [DomainFieldType.Date] = oleBase, [DomainFieldType.DateOnly] = fzr.OLEBase, [DomainFieldType.TimeOnly] = TimeOnly.MinValue,
      };
      // String has no entry here or in maxValues, since text has no numeric range.
      minValues = new Dictionary<DomainFieldType, object>
      {
        [DomainFieldType.SmallInteger] = short.MinValue, [DomainFieldType.Integer] = int.MinValue, [DomainFieldType.BigInteger] = long.MinValue,
        [DomainFieldType.Single] = float.MinValue, [DomainFieldType.Double] = double.MinValue,
        [DomainFieldType.Date] = DateTime.MinValue, [DomainFieldType.DateOnly] = DateOnly.MinValue, [DomainFieldType.TimeOnly] = TimeOnly.MinValue,
      };
      maxValues = new Dictionary<DomainFieldType, object>
      {
        [DomainFieldType.SmallInteger] = short.MaxValue, [DomainFieldType.Integer] = int.MaxValue, [DomainFieldType.BigInteger] = long.MaxValue,
        [DomainFieldType.Single] = float.MaxValue, [DomainFieldType.Double] = double.MaxValue,
        [DomainFieldType.Date] = DateTime.MaxValue, [DomainFieldType.DateOnly] = DateOnly.MaxValue, [DomainFieldType.TimeOnly] = TimeOnly.MaxValue,
      };
      // This must be built before disallowedFieldTypes, because the filter below reads it.
      allowedFieldTypes = new HashSet<SoldeVik.TelroDor.Objects.Data.FieldType>(domainFieldTypes.Select(t => t.ToFieldType()));
      // Holds every FieldType that no DomainFieldType maps to, so the two sets never overlap and
      // together cover the whole enum.
      disallowedFieldTypes = new HashSet<SoldeVik.TelroDor.Objects.Data.FieldType>(
        Enum.GetValues<SoldeVik.TelroDor.Objects.Data.FieldType>().Where(t => !allowedFieldTypes.Contains(t)));
    }

    /// <summary>
    /// These properties return the same instances each time, so a change made by one caller is seen
    /// by every other caller.
    /// </summary>
    public static IList<DomainFieldType> DomainFieldTypes => domainFieldTypes;
    public static Dictionary<DomainFieldType, object> DefaultValues => defaultValues;
    public static Dictionary<DomainFieldType, object> MinValues => minValues;
    public static Dictionary<DomainFieldType, object> MaxValues => maxValues;

    public static DomainValueType ToDomainValueType(this DomainFieldType a)
    {
      // All five numeric kinds collapse to Numeric, and any member not listed gives Unknown.
      return a switch
      {
        DomainFieldType.Single or DomainFieldType.Integer or DomainFieldType.BigInteger or DomainFieldType.Double or DomainFieldType.SmallInteger => DomainValueType.Numeric,
        DomainFieldType.Date => DomainValueType.Date,
        DomainFieldType.String => DomainValueType.Text,
        DomainFieldType.DateOnly => DomainValueType.DateOnly,
        DomainFieldType.TimeOnly => DomainValueType.TimeOnly,
        _ => DomainValueType.Unknown,
      };
    }

    public static TypeCode ToTypeCode(this DomainFieldType a)
    {
      // DateOnly and TimeOnly have no TypeCode of their own, so they share Object with the
      // fallback case.
      return a switch
      {
        DomainFieldType.TimeOnly or DomainFieldType.DateOnly => TypeCode.Object,
        DomainFieldType.SmallInteger => TypeCode.Int16,
        DomainFieldType.Double => TypeCode.Double,
        DomainFieldType.Date => TypeCode.DateTime,
        DomainFieldType.BigInteger => TypeCode.Int64,
        DomainFieldType.String => TypeCode.String,
        DomainFieldType.Integer => TypeCode.Int32,
        DomainFieldType.Single => TypeCode.Single,
        _ => TypeCode.Object,
      };
    }

    public static IReadOnlyList<SoldeVik.TelroDor.Objects.Data.FieldType> GetFilters(this DomainFieldType a)
    {
      IReadOnlyList<SoldeVik.TelroDor.Objects.Data.FieldType> readOnlyList = StaticHolder330.cwxa(InstanceHolder1074.epqz(a));
      IReadOnlyList<SoldeVik.TelroDor.Objects.Data.FieldType> filters = readOnlyList;
      // Date alone gets TimeOnly appended to its filters, and that result is copied into a new
      // array, so the list from the helpers is left as it was.
      if (a == DomainFieldType.Date)
        filters = filters.Append<SoldeVik.TelroDor.Objects.Data.FieldType>(SoldeVik.TelroDor.Objects.Data.FieldType.TimeOnly).ToArray<SoldeVik.TelroDor.Objects.Data.FieldType>();
      return filters;
    }

    public static HashSet<SoldeVik.TelroDor.Objects.Data.FieldType> AllowedFieldTypes => allowedFieldTypes;
    public static HashSet<SoldeVik.TelroDor.Objects.Data.FieldType> DisallowedFieldTypes => disallowedFieldTypes;
  }

  public sealed class TextValidator
  {
    private readonly char[] invalidChars;

    public TextValidator(ArcGIS.Core.Data.Geodatabase geodatabase)
    {
      // With a null geodatabase the list is empty: Validate then returns its input unchanged, and
      // IsValid rests only on its first check.
      invalidChars = geodatabase is null ? Array.Empty<char>() : geodatabase.GetSQLSyntax().GetInvalidCharacters().ToCharArray();
    }

    public bool IsValid(string a)
    {
      // True only when the first check is false and the second call returns a negative number.
      return !SingletonHolder2215.cnwv(a) && SingletonHolder4828.djnb(a, invalidChars) < 0;
    }

    public string Validate(string a)
    {
      // Null is rejected, while an empty string comes back empty.
      if (a == null)
        throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("\uF0F1\uF0FE\uF0F2\uF0FA", 61596));
      // Keeps the characters in their order and drops each invalid one; if '-' were invalid, "a-b"
      // would become "ab".
      return string.Join<char>(string.Empty, ((IEnumerable<char>) a).Where<char>(new Func<char, bool>(this.IsAllowedChar)));
    }

    private bool IsAllowedChar(char a)
    {
      // A linear scan over invalidChars, done once for each input character.
      return !((IEnumerable<char>) invalidChars).Contains<char>(a);
    }

    [Serializable]
    internal sealed class FirstCharSelector
    {
      public static Func<string, char> Selector;
      public static readonly TextValidator.FirstCharSelector Instance = InstanceHolder1154.eprp();

      public FirstCharSelector()
      {
      }

      internal char GetFirstChar(string a)
      {
        // An empty string gives '\0', and a null string throws.
        return a.FirstOrDefault<char>();
      }
    }
  }
}
