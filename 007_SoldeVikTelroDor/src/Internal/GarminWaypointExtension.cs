/*
 * Describes the wpx1 waypoint extension as an ElementTemplate whose Bindings return a fixed array
 * of nine parameter bindings, one for each property name in ColumnNames. Each binding is made by
 * the base CreateParameter, which takes a property name, a ColumnSpec, a type argument for the
 * value and a shared third argument. The language runs the static ColumnNames constructor before
 * any of its fields is first read. As a result, the instance array initializer always sees every
 * name already set.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

internal sealed class GarminWaypointExtension : ElementTemplate
{
  /// <summary>
  /// This prefix matches the literal names in ColumnNames, such as wpx1:Depth.
  /// </summary>
  protected const string ExtensionPrefix = "wpx1";
  protected const string ExtensionNamespace = "http://www.garmin.com/xmlschemas/WaypointExtension/v1";

#region nested classes

  // extension property definitions
  public static class ColumnNames
  {
    /// <summary>
    /// Each name is set once in the static constructor below. Category, Depth and Time are literal
    /// wpx1-prefixed strings, and the other six come from StringDecryptor.
    /// </summary>
    public static readonly string Latitude;
    public static readonly string Longitude;
    public static readonly string Elevation;
    public static readonly string Name;
    public static readonly string Symbol;
    public static readonly string Category;
    public static readonly string Comment;
    public static readonly string Depth;
    public static readonly string Time;

    static ColumnNames()
    {
      Latitude = StringDecryptor.DecryptString("", 63603);
      Longitude = StringDecryptor.DecryptString("", 60424);
      Elevation = StringDecryptor.DecryptString("", 58787);
      Name = StringDecryptor.DecryptString("", 57454);
      Symbol = StringDecryptor.DecryptString("", 62211);
      Category = "wpx1:Category";
      Comment = StringDecryptor.DecryptString("", 58122);
      Depth = "wpx1:Depth"; // not localized
      Time = "wpx1:DateTime";
    }
  }
#endregion

  public override string KeyName    { get => "extensions"; }
  public override string KeyPrefix  { get => ""; }
  public override string Tag        { get => ""; }
  public override string Identifier { get => ""; }
  /// <summary>
  /// Returns the same per-instance array on every call, so all callers of one template share a
  /// single set of bindings.
  /// </summary>
  public override ParameterBinding[] Bindings { get => Extensions; }

  /// <summary>
  /// Built once per instance, in the order Latitude, Longitude, Elevation, Name, Symbol, Category,
  /// Comment, Depth, Time. Every entry passes the same third argument to CreateParameter. The
  /// ColumnSpec kinds are Double for the two coordinates and elevation, Integer for Depth, Date for
  /// Time and String for the other four.
  /// </summary>
  private readonly ParameterBinding[] Extensions =
  {
    CreateParameter<double>(ColumnNames.Latitude, ColumnSpec.Create(StringDecryptor.DecryptString("", 61264), StringDecryptor.DecryptString("", 61625), FieldKind.Double), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<double>(ColumnNames.Longitude, ColumnSpec.Create(StringDecryptor.DecryptString("", 57868), StringDecryptor.DecryptString("", 63272), FieldKind.Double), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<double>(ColumnNames.Elevation, ColumnSpec.Create(StringDecryptor.DecryptString("", 63378), StringDecryptor.DecryptString("", 61671), FieldKind.Double), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<string>(ColumnNames.Name, ColumnSpec.Create(StringDecryptor.DecryptString("", 62419), StringDecryptor.DecryptString("", 59898), FieldKind.String), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<SegmentList>(ColumnNames.Symbol, ColumnSpec.Create(StringDecryptor.DecryptString("", 60915), StringDecryptor.DecryptString("", 61668), FieldKind.String), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<PostalAddress>(ColumnNames.Category, ColumnSpec.Create(StringDecryptor.DecryptString("", 58654), StringDecryptor.DecryptString("", 63197), FieldKind.String), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<string>(ColumnNames.Comment, ColumnSpec.Create(StringDecryptor.DecryptString("", 62805), StringDecryptor.DecryptString("", 58588), FieldKind.String), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<int>(ColumnNames.Depth, ColumnSpec.Create(StringDecryptor.DecryptString("", 62904), StringDecryptor.DecryptString("", 63725), FieldKind.Integer), StringDecryptor.DecryptString("", 61705)),
    CreateParameter<DateTime>(ColumnNames.Time, ColumnSpec.Create(StringDecryptor.DecryptString("", 62509), StringDecryptor.DecryptString("", 57774), FieldKind.Date), StringDecryptor.DecryptString("", 61705))
  };
}
