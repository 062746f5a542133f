/*
 * Declares the option enumerations that tools and settings in this namespace choose from; the file
 * holds only enums and no logic. Many members carry LocalizedDisplayName and LocalizedDescription
 * attributes naming keys in Properties.EnumRes, built from the enum name, an underscore and the
 * member name. Some members also carry a SettingIdentifier string. Explicit numbers pin the
 * integer each member stands for, so renumbering or reordering changes what any stored or cast
 * integer maps to. Several enums use power-of-two values that combine with bitwise OR, although
 * none is marked [Flags].
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Internal;
using Geometry = ArcGIS.Core.Geometry.Geometry;

namespace SoldeVik.TelroDor {
  /// <summary>
  /// With no explicit values REMOVE is 0 and DO_NOT_REMOVE is 1, so an unset ActionType is REMOVE.
  /// </summary>
  [Serializable]
  public enum ActionType {
    REMOVE,
    DO_NOT_REMOVE
  }

  /// <summary>
  /// Values run from 0 to 3 with UNCHANGED at 0, so default(CaseType) is UNCHANGED. Each
  /// description key is the display-name key with a _Description suffix.
  /// </summary>
  [Serializable]
  public enum CaseType {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CaseType_UNCHANGED")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CaseType_UNCHANGED_Description")]
    UNCHANGED = 0,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CaseType_ALL_LOWERCASE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CaseType_ALL_LOWERCASE_Description")]
    ALL_LOWERCASE = 1,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CaseType_ALL_UPPERCASE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CaseType_ALL_UPPERCASE_Description")]
    ALL_UPPERCASE = 2,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CaseType_FIRST_LETTER_UPPERCASE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CaseType_FIRST_LETTER_UPPERCASE_Description")]
    FIRST_LETTER_UPPERCASE = 3
  }

  /// <summary>
  /// Members take the implicit values 0, 1 and 2, so All is the default.
  /// </summary>
  public enum ElementsDisplayType {
    All,
    Selected,
    Filtered
  }

  /// <summary>
  /// Numbering starts at 1, so default(CodedDomainExportFormat), which is zero, names no member.
  /// These members carry a description key but no display-name key.
  /// </summary>
  [Serializable]
  public enum CodedDomainExportFormat {
    [LocalizedDescription(typeof(Properties.EnumRes), "CodedDomainExportFormat_CODES")]
    CODES = 1,
    [LocalizedDescription(typeof(Properties.EnumRes), "CodedDomainExportFormat_DESCRIPTIONS")]
    DESCRIPTIONS = 2,
    /// <summary>
    /// CODES_AND_DESCRIPTIONS is 3, which equals CODES | DESCRIPTIONS (1 | 2) bitwise.
    /// </summary>
    [LocalizedDescription(typeof(Properties.EnumRes), "CodedDomainExportFormat_CODES_AND_DESCRIPTIONS")]
    CODES_AND_DESCRIPTIONS = 3
  }

  /// <summary>
  /// Contents types that we can query using the Geodatabase toolset. We just want basic geometry and toplevel tables.
  /// </summary>
  public enum DatasetContentType {
    /// <summary>
    /// Each value is a distinct power of two, so several content types fit in one value by bitwise
    /// OR; for example, Point | Polygon gives 5. Without [Flags], ToString on such a combination
    /// returns the number rather than member names.
    /// </summary>
    Point = 1,
    Polyline = 2,
    Polygon = 4,
    Multipoint = 8,
    Annotation = 16,
    Multipatch = 32,
    Raster = 64,
    /// <summary>
    /// Table at 128 is the highest bit, so all eight members ORed together give 255.
    /// </summary>
    Table = 128
  }

  /// <summary>
  /// Implicit values run from 0 to 2, with GeometryType as the default.
  /// </summary>
  [Serializable]
  public enum DataSourceSubtype {
    GeometryType,
    FeatureType,
    FileType
  }

  /// <summary>
  /// Starts at 1, so zero is not a named method. Besides the localized text keys, each member
  /// carries a SettingIdentifier string.
  /// </summary>
  [Serializable]
  public enum DispersePointsMethod {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsMethod_RANDOMLY")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsMethod_RANDOMLY_Description")]
    [SettingIdentifier("XTools_DispersePoints_Method_Randomly")]
    RANDOMLY = 1,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsMethod_BY_CLUSTERS")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsMethod_BY_CLUSTERS_Description")]
    [SettingIdentifier("XTools_DispersePoints_Method_ByClusters")]
    BY_CLUSTERS = 2
  }

  [Serializable]
  public enum DispersePointsPattern {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsPattern_RANDOM")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsPattern_RANDOM_Description")]
    [SettingIdentifier("XTools_DispersePoints_Pattern_Random")]
    RANDOM = 2,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsPattern_RING")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsPattern_RING_Description")]
    [SettingIdentifier("XTools_DispersePoints_Pattern_Ring")]
    RING = 3,
    /// <summary>
    /// EXPANDED is declared last but has the lowest value, 1. Enum.GetValues sorts by value, so it
    /// returns EXPANDED, RANDOM, RING rather than declaration order.
    /// </summary>
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsPattern_EXPANDED")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsPattern_EXPANDED_Description")]
    [SettingIdentifier("XTools_DispersePoints_Pattern_Expanded")]
    EXPANDED = 1
  }

  /// <summary>
  /// FID, POINT_X and POINT_Y are pinned to 0, 1 and 2.
  /// </summary>
  [Serializable]
  public enum DispersePointsParameter {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsParameter_FID")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsParameter_FID_Description")]
    FID = 0,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsParameter_POINT_X")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsParameter_POINT_X_Description")]
    POINT_X = 1,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DispersePointsParameter_POINT_Y")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DispersePointsParameter_POINT_Y_Description")]
    POINT_Y = 2
  }

  /// <summary>
  /// Values are the powers of two from 1 to 256, so a set of aggregations packs into one integer.
  /// For example, SUM | AVG = 8 + 16 = 24, COUNT | MIN | MAX = 4 + 32 + 64 = 100, and all nine
  /// together give 511.
  /// </summary>
  [Serializable]
  public enum AggregationType {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_FIRST")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_FIRST_Description")]
    FIRST = 1,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_LAST")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_LAST_Description")]
    LAST = 2,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_COUNT")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_COUNT_Description")]
    COUNT = 4,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_SUM")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_SUM_Description")]
    SUM = 8,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_AVG")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_AVG_Description")]
    AVG = 16,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_MIN")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_MIN_Description")]
    MIN = 32,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_MAX")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_MAX_Description")]
    MAX = 64,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_VAR")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_VAR_Description")]
    VAR = 128,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "AggregationType_STDEV")]
    [LocalizedDescription(typeof(Properties.EnumRes), "AggregationType_STDEV_Description")]
    STDEV = 256
  }

  /// <summary>
  /// Source is 0 and therefore the default. The two dynamic choices take 1 and 2, ahead of the
  /// fixed units, which run from 3 to 12.
  /// </summary>
  [Serializable]
  public enum DisplayAreaUnits {
    Source = 0,
    DynamicMetric = 1,
    DynamicImperial = 2,
    SquareInches = 3,
    SquareFeet = 4,
    SquareYards = 5,
    Acres = 6,
    SquareMiles = 7,
    SquareCentimeters = 8,
    SquareMeters = 9,
    Ares = 10,
    Hectares = 11,
    SquareKilometers = 12
  }

  /// <summary>
  /// Past the dynamic entries, the numbers do not line up with DisplayAreaUnits: Meters is 8 here,
  /// while 8 in the area enum is SquareCentimeters. Converting between the two by integer value
  /// therefore lands on a different unit.
  /// </summary>
  [Serializable]
  public enum DisplayLengthUnits {
    Source = 0,
    DynamicMetric = 1,
    DynamicImperial = 2,
    Inches = 3,
    Feet = 4,
    Yards = 5,
    Miles = 6,
    Centimeters = 7,
    Meters = 8,
    Kilometers = 9
  }

  /// <summary>
  /// Values run from 1 to 7. CENTER and LABEL share their SettingIdentifier strings with
  /// CentroidLocation.CENTER and CentroidLocation.LABEL.
  /// </summary>
  [Serializable]
  public enum ExportPointCategory {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_ALL")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_ALL_Description")]
    [SettingIdentifier("XTools_AllPoints")]
    ALL = 1,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_START")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_START_Description")]
    [SettingIdentifier("XTools_Features2Points_Method_FirstPoint")]
    START = 2,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_END")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_END_Description")]
    [SettingIdentifier("XTools_Features2Points_Method_LastPoint")]
    END = 3,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_BOTH_ENDS")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_BOTH_ENDS_Description")]
    [SettingIdentifier("XTools_Features2Points_Method_BothPoints")]
    BOTH_ENDS = 4,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_CENTER")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_CENTER_Description")]
    [SettingIdentifier("XTools_Features2Centroids_CenterPoint")]
    CENTER = 5,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_INTERSECTION")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_INTERSECTION_Description")]
    [SettingIdentifier("XTools_IntersectionPoint")]
    INTERSECTION = 6,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "ExportPointCategory_LABEL")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ExportPointCategory_LABEL_Description")]
    [SettingIdentifier("XTools_Features2Centroids_LabelPoint")]
    LABEL = 7
  }

  /// <summary>
  /// Values fall in separate bands: CENTER and NEAREST_TO_CENTER at 1 and 2, START and END at 1001
  /// and 1002, and LABEL at 2001. Zero names no member, and each description key repeats the
  /// display-name key.
  /// </summary>
  [Serializable]
  public enum CentroidLocation {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CentroidLocation_CENTER")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CentroidLocation_CENTER")]
    [SettingIdentifier("XTools_Features2Centroids_CenterPoint")]
    CENTER = 1,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CentroidLocation_NEAREST_TO_CENTER")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CentroidLocation_NEAREST_TO_CENTER")]
    [SettingIdentifier("XTools_Features2Centroids_NearestToCenterPoint")]
    NEAREST_TO_CENTER = 2,
    /// <summary>
    /// START sits at 1001 rather than 3, so any code that compares or ranges over these values must
    /// use the explicit numbers, not declaration position.
    /// </summary>
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CentroidLocation_START")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CentroidLocation_START")]
    [SettingIdentifier("XTools_Features2Centroids_FromPoint")]
    START = 1001,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CentroidLocation_END")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CentroidLocation_END")]
    [SettingIdentifier("XTools_Features2Centroids_ToPoint")]
    END = 1002,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "CentroidLocation_LABEL")]
    [LocalizedDescription(typeof(Properties.EnumRes), "CentroidLocation_LABEL")]
    [SettingIdentifier("XTools_Features2Centroids_LabelPoint")]
    LABEL = 2001
  }

  /// <summary>
  /// Implicit values run from 0 to 3, with Intact first and so the default.
  /// </summary>
  [Serializable]
  public enum EliminateSliversOriginType {
    Intact,
    Sliver,
    Merged,
    Updated
  }

  /// <summary>
  /// No explicit values, so CIRCLE is 0 and WEDGE is 4. Inserting a member anywhere before WEDGE
  /// shifts the integers of every member after it.
  /// </summary>
  [Serializable]
  public enum DensityNeighborhoodType {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DensityNeighborhoodType_CIRCLE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DensityNeighborhoodType_CIRCLE_Description")]
    CIRCLE,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DensityNeighborhoodType_ELLIPSE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DensityNeighborhoodType_ELLIPSE_Description")]
    ELLIPSE,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DensityNeighborhoodType_ANNULUS")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DensityNeighborhoodType_ANNULUS_Description")]
    ANNULUS,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DensityNeighborhoodType_RECTANGLE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DensityNeighborhoodType_RECTANGLE_Description")]
    RECTANGLE,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DensityNeighborhoodType_WEDGE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DensityNeighborhoodType_WEDGE_Description")]
    WEDGE
  }

  /// <summary>
  /// SKIP is 0 and the default; ATTRACT is 1.
  /// </summary>
  [Serializable]
  public enum BaselineCrossingOption {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "BaselineCrossingOption_SKIP")]
    [LocalizedDescription(typeof(Properties.EnumRes), "BaselineCrossingOption_SKIP_Description")]
    [SettingIdentifier("XTools_BaselineCrossingOption_SKIP")]
    SKIP,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "BaselineCrossingOption_ATTRACT")]
    [LocalizedDescription(typeof(Properties.EnumRes), "BaselineCrossingOption_ATTRACT_Description")]
    [SettingIdentifier("XTools_BaselineCrossingOption_ATTRACT")]
    ATTRACT
  }

  /// <summary>
  /// Only NO_BUFFER is numbered. FIELD and CONSTANT follow as 1 and 2, and default(BufferType) is
  /// NO_BUFFER.
  /// </summary>
  [Serializable]
  public enum BufferType {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "BufferType_NO_BUFFER")]
    [LocalizedDescription(typeof(Properties.EnumRes), "BufferType_NO_BUFFER")]
    NO_BUFFER = 0,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "BufferType_FIELD")]
    [LocalizedDescription(typeof(Properties.EnumRes), "BufferType_FIELD")]
    FIELD,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "BufferType_CONSTANT")]
    [LocalizedDescription(typeof(Properties.EnumRes), "BufferType_CONSTANT")]
    CONSTANT
  }

  /// <summary>
  /// How to treat all coded domains of a table or layer.
  /// </summary>
  [Serializable]
  public enum DomainValueParameter {
    /// <summary>
    /// CODE is 0 and therefore the default. Both members reuse one key for display name and
    /// description.
    /// </summary>
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DomainValueParameter_CODE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DomainValueParameter_CODE")]
    CODE,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DomainValueParameter_DESCRIPTION")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DomainValueParameter_DESCRIPTION")]
    DESCRIPTION
  }

  /// <summary>
  /// ORDER_NUMBER is 0 and the default, and FIELD_VALUE is 1. Each member carries a
  /// SettingIdentifier string besides its text keys.
  /// </summary>
  [Serializable]
  public enum DatasetNamePostfixType {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DatasetNamePostfixType_ORDER_NUMBER")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DatasetNamePostfixType_ORDER_NUMBER_Description")]
    [SettingIdentifier("XTools_SplitLayerByAttributes_AppendOrderNumbers")]
    ORDER_NUMBER,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "DatasetNamePostfixType_FIELD_VALUE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "DatasetNamePostfixType_FIELD_VALUE_Description")]
    [SettingIdentifier("XTools_SplitLayerByAttributes_AppendFieldValues")]
    FIELD_VALUE
  }

  /// <summary>
  /// X, Y and Z take the implicit values 0, 1 and 2.
  /// </summary>
  [Serializable]
  public enum CoordinateParameter {
    X,
    Y,
    Z
  }

  /// <summary>
  /// Starts at 1, so default(ChangeDirectionMethod), which is zero, is neither Slope3D nor Any.
  /// </summary>
  [Serializable]
  public enum ChangeDirectionMethod {
    [LocalizedDisplayName(typeof(Properties.EnumRes), "ChangeDirectionMethod_Slope3D")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ChangeDirectionMethod_Slope3D")]
    Slope3D = 1,
    [LocalizedDisplayName(typeof(Properties.EnumRes), "ChangeDirectionMethod_Any")]
    [LocalizedDescription(typeof(Properties.EnumRes), "ChangeDirectionMethod_Any")]
    Any = 2
  }

  /// <summary>
  /// Carries no attributes. Blue is 0 and the default; Olive is 5.
  /// </summary>
  [Serializable]
  public enum AccentType {
    Blue,
    Brown,
    Steel,
    Green,
    MidnightBlue,
    Olive
  }
}
