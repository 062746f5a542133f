using System;
using System.Collections.Generic;
using System.Linq;
using Geodatabase = ArcGIS.Core.Data.Geodatabase;
using GeodatabaseType = ArcGIS.Core.Data.GeodatabaseType;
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

    // The table rules of a workspace that the output tools read (TableSchema, ModifyTableTool): how many fields a table takes, where its
    // shape field stands and its configuration keywords; a geodatabase's unless the static constructor says otherwise.
    public int? MaxFieldCount { get; private set; }

    public int? ShapeFieldIndex { get; private set; }

    public IEnumerable<string> ConfigKeywords { get; private set; } = new[] { "DEFAULTS" };

    static FieldTypeProfile()
    {
        // A shapefile: a dBASE table of at most 255 fields, the shape field second (after FID), no keywords.
        FileSystem.MaxFieldCount = 255;
        FileSystem.ShapeFieldIndex = 1;
        FileSystem.ConfigKeywords = Array.Empty<string>();
    }

    // The naming rules of a workspace, which the field name validators and the output tools read from the same profile
    // (written from their calls: ForWorkspace takes a workspace or dataset path).
    private static readonly string[] SqlReservedWords =
    {
        "ADD", "ALTER", "AND", "BETWEEN", "BY", "COLUMN", "CREATE", "DELETE", "DROP", "EXISTS", "FOR", "FROM", "GROUP", "IN",
        "INSERT", "INTO", "IS", "LIKE", "NOT", "NULL", "OR", "ORDER", "SELECT", "SET", "TABLE", "UPDATE", "VALUES", "WHERE",
    };

    public bool IsCaseSensitive { get; private set; }

    public IEnumerable<string> ReservedFieldNames { get; private set; } = Array.Empty<string>();

    public IEnumerable<string> ReservedWords { get; private set; } = Array.Empty<string>();

    public int? MaxFieldNameLength { get; private set; }

    public IEnumerable<char> InvalidCharacters { get; private set; } = Array.Empty<char>();

    public IEnumerable<char> InvalidStartCharacters { get; private set; } = Array.Empty<char>();

    private static FieldTypeProfile Workspace(int maxFieldNameLength, params string[] reservedFieldNames) => new FieldTypeProfile
    {
        MaxFieldNameLength = maxFieldNameLength,
        ReservedFieldNames = reservedFieldNames,
        ReservedNames = reservedFieldNames,
        ReservedWords = SqlReservedWords,
        InvalidCharacters = Enumerable.Range(32, 95).Select(c => (char)c).Where(c => !char.IsLetterOrDigit(c) && c != '_').ToArray(),
        InvalidStartCharacters = "0123456789_".ToCharArray(),
    };

    // One profile per kind of workspace that DatastoreResolver tells apart (the name length is the DBMS's identifier limit).
    public static FieldTypeProfile FileGDB { get; } = Workspace(64, "OBJECTID", "SHAPE", "SHAPE_Length", "SHAPE_Area");

    public static FieldTypeProfile EnterpriseOracle { get; } = Workspace(30, "OBJECTID", "SHAPE", "SHAPE_Length", "SHAPE_Area");

    public static FieldTypeProfile EnterprisePostgreSql { get; } = Workspace(63, "OBJECTID", "SHAPE", "SHAPE_Length", "SHAPE_Area");

    public static FieldTypeProfile EnterpriseSqlServer { get; } = Workspace(128, "OBJECTID", "SHAPE", "SHAPE_Length", "SHAPE_Area");

    public static FieldTypeProfile EnterpriseSap { get; } = Workspace(127, "OBJECTID", "SHAPE", "SHAPE_Length", "SHAPE_Area");

    public static FieldTypeProfile EnterpriseDb2 { get; } = Workspace(128, "OBJECTID", "SHAPE", "SHAPE_Length", "SHAPE_Area");

    public static FieldTypeProfile Snowflake { get; } = Workspace(255);

    public static FieldTypeProfile GeoJson { get; } = Workspace(255);

    public static FieldTypeProfile FileSystem { get; } = Workspace(10, "FID", "Shape");

    /// <summary>
    /// The field types a dataset of the workspace can hold: a file-system table (shapefile, dBASE) holds text, numbers and dates only.
    /// </summary>
    public IEnumerable<FieldType> SupportedFieldTypes => ReferenceEquals(this, FileSystem)
        ? new[] { FieldType.OID, FieldType.Geometry, FieldType.SmallInteger, FieldType.Integer, FieldType.Single, FieldType.Double, FieldType.String, FieldType.Date }
        : Enum.GetValues<FieldType>().Where(type => type != FieldType.Unknown);

    public static FieldTypeProfile ForWorkspace(string path)
    {
        var p = (path ?? string.Empty).ToLowerInvariant();
        if (p.Contains(".gdb") || p.Contains(".geodatabase") || p.Contains(".sqlite"))
            return FileGDB;
        return p.Contains(".sde") ? EnterpriseOracle : FileSystem; // a connection file doesn't tell the DBMS: the strictest rules
    }

    public static FieldTypeProfile FromGeodatabase(Geodatabase geodatabase) =>
        geodatabase.GetGeodatabaseType() == GeodatabaseType.RemoteDatabase ? EnterpriseOracle : FileGDB; // DatastoreResolver tells the DBMS apart
}
