using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ESRISDK = ArcGIS.Core;
using SoldeVik.KML;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Internal;


/// <summary>
/// A template for a field in a FeatureClass or Table.
/// </summary>
internal class AttributeField : FieldDescriptor2, IEquatable<AttributeField>, ICloneable
{
    #region System Field

    /// <inheritdoc cref="KMLTools.KMZ_FOLDERPATH"/>
    public static readonly AttributeField PrimaryTextField = new(FieldCode.PrimaryText, KMLTools.KMZ_FOLDERPATH, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, KMLTools.KMZ_FOLDERPATH);

    /// <inheritdoc cref="KMLTools.KML_NAME"/>
    public static readonly AttributeField SecondaryTextField = new(FieldCode.SecondaryText, KMLTools.KML_NAME, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, KMLTools.KML_NAME);

    /// <inheritdoc cref="KMLTools.KML_DESCRIPTION"/>
    public static readonly AttributeField LabelField = new(FieldCode.Label, KMLTools.KML_DESCRIPTION, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, StringDecoder.Decode("", 57451));

    /// <inheritdoc cref="KMLTools.KML_STYLEURLFIELDNAME"/>
    public static readonly AttributeField DescriptionField = new(FieldCode.Description, KMLTools.KML_STYLEURLFIELDNAME, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, StringDecoder.Decode("", 59427));

    /// <inheritdoc cref="KMLTools.KML_ZOOM_MIN_FIELDNAME"/>
    public static readonly AttributeField CountField = new(FieldCode.Count, KMLTools.KML_ZOOM_MIN_FIELDNAME, FieldType.Integer,
        FieldFlags.Raster | FieldFlags.Table, 0, KMLTools.KML_ZOOM_MIN_FIELDNAME);

    /// <inheritdoc cref="KMLTools.KML_ZOOM_MAX_FIELDNAME"/>
    public static readonly AttributeField IndexField = new(FieldCode.Index, KMLTools.KML_ZOOM_MAX_FIELDNAME, FieldType.Integer,
        FieldFlags.Raster | FieldFlags.Table, 0, StringDecoder.Decode("", 61297));

    /// <inheritdoc cref="KMLTools.KML_HOTLINK"/>
    public static readonly AttributeField CategoryField = new(FieldCode.Category, KMLTools.KML_HOTLINK, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, StringDecoder.Decode("", 60592));

    /// <inheritdoc cref="KMLTools.KML_OPACITY"/>
    public static readonly AttributeField SortOrderField = new(FieldCode.SortOrder, KMLTools.KML_OPACITY, FieldType.SmallInteger,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon, 0, KMLTools.KML_OPACITY);

    /// <inheritdoc cref="KMLTools.KML_ALTITUDEMODEFIELDNAME"/>
    public static readonly AttributeField AltitudeModeField = new(FieldCode.AltitudeMode, KMLTools.KML_ALTITUDEMODEFIELDNAME, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table,
        Enum.GetName(typeof(AltitudeMode), AltitudeMode.ClampToGround), StringDecoder.Decode("", 57679));

    /// <inheritdoc cref="KMLTools.KML_ORDER"/>
    public static readonly AttributeField FlagField = new(FieldCode.Flag, KMLTools.KML_ORDER, FieldType.SmallInteger,
        FieldFlags.Polyline | FieldFlags.Polygon, 0, KMLTools.KML_ORDER);

    /// <inheritdoc cref="KMLTools.KML_CONTENTTYPE"/>
    public static readonly AttributeField NoteField = new(FieldCode.Note, KMLTools.KML_CONTENTTYPE, FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon, string.Empty, KMLTools.KML_CONTENTTYPE);

    /// <inheritdoc cref="KMLTools.KML_LOOKATFIELDNAME"/>
    public static readonly AttributeField TitleField = new(FieldCode.Title, KMLTools.KML_LOOKATFIELDNAME, FieldType.String,
        FieldFlags.Point, string.Empty, KMLTools.KML_LOOKATFIELDNAME);

    #endregion

    /// <summary>
    /// Create a new attribute field.
    /// </summary>
    /// <param name="code">The code of the field.</param>
    /// <param name="fieldName">The name of the field.</param>
    /// <param name="fieldType">An attribute type.</param>
    /// <param name="fieldLength">The flags of the field.</param>
    /// <param name="fieldValue">The value for the field.</param>
    /// <param name="attributeLabel">An attribute label.</param>
    protected AttributeField(FieldCode code, string fieldName, FieldType fieldType,
        FieldFlags fieldLength, object fieldValue, string attributeLabel)
    {
        Code = code;

        FieldName = fieldName;
        FieldType = fieldType;
        Domain = fieldLength;
        Value = fieldValue;
        AttributeLabel = attributeLabel;
    }

    /// <summary>
    /// Creates a new text field template with the specified name.
    /// </summary>
    /// <param name="fieldName">The field name.</param>
    /// <returns>The field template.</returns>
    public static AttributeField CreateText(string fieldName) =>
        new(FieldCode.CustomText, fieldName, FieldType.String,
            FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, StringDecoder.Decode("", 58115));

    /// <summary>
    /// Creates a new label field template with the specified name.
    /// </summary>
    /// <param name="fieldName">The field name.</param>
    /// <returns>The field template.</returns>
    public static AttributeField CreateLabel(string fieldName) =>
        new(FieldCode.CustomLabel, fieldName, FieldType.String,
            FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, string.Empty, StringDecoder.Decode("", 59740));

    /// <summary>
    /// The label for the attribute field.
    /// </summary>
    public string AttributeLabel { get; protected set; }

    /// <summary>
    /// The code of the attribute field.
    /// </summary>
    public FieldCode Code { get; set; }

    /// <summary>
    /// The part the field plays in an imported layer.
    /// </summary>
    public FieldRole Role { get; set; }

    /// <inheritdoc/>
    public override bool Equals(object? obj) => Equals(obj as AttributeField);

    /// <summary>
    /// Determines whether two AttributeField are the same.
    /// </summary>
    /// <returns>True if they are determined to be the same.</returns>
    /// <remarks>Based on the field code only.</remarks>
    public virtual bool Equals(AttributeField? other)
    {
        if (other is null) { return false; }

        return Code == other.Code;
    }

    /// <inheritdoc/>
    public override int GetHashCode() => Code.GetHashCode();

    /// <inheritdoc/>
    public virtual object Clone() => new AttributeField(Code, FieldName, FieldType, Domain, Value, AttributeLabel);
}

internal sealed class NamedField : AttributeField
{
    internal NamedField(string attributeLabel, FieldType fieldType)
        : base(FieldCode.Named, attributeLabel, fieldType,
            FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table, null, @"")
    {
        ArgumentNullException.ThrowIfNull(attributeLabel);

        DisplayName = System.Text.RegularExpressions.Regex.Replace(attributeLabel, @"[^a-zA-Z.0-9_]", "");
        AttributeLabel = StringDecoder.Decode("", 62639) + attributeLabel;
    }

    internal string DisplayName { get; private set; }

    public override bool Equals(object? obj) => Equals(obj as NamedField);

    public override bool Equals(AttributeField? other)
    {
        if (other as NamedField is NamedField label &&
            Code == label.Code)
        {
            return string.Equals(DisplayName, label.DisplayName);
        }

        return false;
    }

    public override int GetHashCode() => Code.GetHashCode() ^ DisplayName.GetHashCode();

    public override object Clone()
    {
        NamedField o = new(DisplayName, FieldType);
        o.AttributeLabel = AttributeLabel;
        o.FieldName = FieldName;
        return o;
    }
}

/// <summary>
/// A database name schema.
/// </summary>
internal sealed class FieldDefinition : FieldDescriptor2, IEquatable<FieldDefinition>
{
    /// <summary>
    /// The name field if needed.
    /// </summary>
    internal static readonly FieldDefinition NameDefinition = new(TableCode.Name, "Dataset_Name", FieldType.String,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon, string.Empty);

    /// <summary>
    /// The title field if needed.
    /// </summary>
    internal static readonly FieldDefinition TitleDefinition = new(TableCode.Title, StringDecoder.Decode("", 62987), FieldType.String,
        FieldFlags.Point, string.Empty);

    /// <summary>
    /// The OID field if needed.
    /// </summary>
    internal static readonly FieldDefinition ObjectIdDefinition = new(TableCode.ObjectId, "OID", FieldType.OID,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster | FieldFlags.Table);

    /// <summary>
    /// The Geometry field if needed.
    /// </summary>
    internal static readonly FieldDefinition GeometryDefinition = new(TableCode.Geometry, "Geometry", FieldType.Geometry,
        FieldFlags.Point | FieldFlags.Polyline | FieldFlags.Polygon | FieldFlags.Raster);

    /// <summary>
    /// The Dataset path field if needed.
    /// </summary>
    internal static readonly FieldDefinition TextDefinition = new(TableCode.Text, "Dataset_Path", FieldType.String,
        FieldFlags.Raster | FieldFlags.Table);

    /// <summary>
    /// The raster field if needed.
    /// </summary>
    internal static readonly FieldDefinition RasterDefinition = new(TableCode.Raster, "Raster_Field", FieldType.Raster,
        FieldFlags.Raster);

    /// <summary>
    /// Defines a smaller set of default fields.
    /// </summary>
    internal static readonly IList<FieldDefinition> PairedDefinitions = new List<FieldDefinition>
    {
        NameDefinition,
        TitleDefinition
    };

    /// <summary>
    /// A list of default fields.
    /// </summary>
    internal static readonly IList<FieldDefinition> AllDefinitions = new List<FieldDefinition>
    {
        ObjectIdDefinition,
        GeometryDefinition,
        RasterDefinition,
        TextDefinition,
        NameDefinition,
        TitleDefinition,
    };

    private FieldDefinition(TableCode source, string fieldName, FieldType fieldType, FieldFlags length, object fieldValue)
        : this(source, fieldName, fieldType, length)
    {
        Value = fieldValue;
    }

    private FieldDefinition(TableCode source, string fieldName, FieldType fieldType, FieldFlags length)
    {
        Source = source;
        FieldName = fieldName;
        FieldType = fieldType;
        Domain = length;
    }

    /// <summary>
    /// The source of the database field.
    /// </summary>
    internal TableCode Source { get; private set; }

    public bool Equals(FieldDefinition? other)
    {
        if (other is null) { return false; }

        return Source == other.Source;
    }

    public override bool Equals(object? obj) => Equals(obj as FieldDefinition);

    public override int GetHashCode() => Source.GetHashCode();
}
