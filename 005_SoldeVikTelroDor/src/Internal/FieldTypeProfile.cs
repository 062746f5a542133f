using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;

public sealed class FieldTypeProfile
{
    public static FieldTypeProfile Text { get; }

    public static FieldTypeProfile Integer { get; }

    public static FieldTypeProfile Decimal { get; }

    public static FieldTypeProfile Date { get; }

    public static FieldTypeProfile Boolean { get; }

    public static FieldTypeProfile Shapefile { get; }

    public static FieldTypeProfile Blob { get; }

    public static FieldTypeProfile Guid { get; }

    public static FieldTypeProfile Float { get; }

    public static FieldTypeProfile Long { get; }

    public static FieldTypeProfile Short { get; }

    public string Prefix { get; private set; }

    public int? MinLength { get; private set; }

    public int? MaxLength { get; private set; }

    public int? MinPrecision { get; private set; }

    public int? MaxPrecision { get; private set; }

    public int? MinScale { get; private set; }

    public int? MaxScale { get; private set; }

    public int? MinDigits { get; private set; }

    public int? MaxDigits { get; private set; }

    public int? DefaultLength { get; private set; }

    public bool IsSigned { get; private set; }

    public IEnumerable<char> AllowedFirstChars { get; private set; }

    public IEnumerable<char> AllowedChars { get; private set; }

    public IEnumerable<string> ReservedNames { get; private set; }

    public IEnumerable<string> Aliases { get; private set; }

    public IEnumerable<string> SuffixNames { get; private set; }

    public IEnumerable<FieldType> CompatibleTypes { get; private set; }
}
