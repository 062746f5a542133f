/*
 * Holds the settings of the fishnet tool as a ConfigItemBase in the Components group. Each public
 * property wraps a plain backing field and carries attributes for a registry value name, a
 * DefaultValue and localized category, display-name and description keys. The constructor passes
 * the new instance to ConfigLocalizer.fdke and then to ConfigDescriptorBinder.fdki, after the base
 * constructor has taken the registry. Column and row options live in two nested config classes
 * reached through GridColumns and GridRows. Setters only store the value, with no checks.
 */
using System.ComponentModel;
using SoldeVik.TelroDor.Configurator;
using SoldeVik.TelroDor.Tools.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The key text is a literal, so renaming the class does not change it.
/// </summary>
[RegistryKeyName("Create Fishnet")]
internal sealed class CreateFishnetTool2 : ConfigItemBase
{
    /// <summary>
    /// nameof yields the member name "CreateFishnetConfig_Name", not its translated text; every
    /// LocalizedCategory in this class gets this same key, so all the properties fall under one
    /// category.
    /// </summary>
    private const string configName = nameof(Resource.CreateFishnetConfig_Name);

    /// <summary>
    /// The base constructor receives the registry before either call in the body runs, and the
    /// localizer call comes before the descriptor binder call.
    /// </summary>
    internal CreateFishnetTool2(IReportRegistry registry) : base(registry)
    {
        ConfigLocalizer.fdke(this, LocalizationKeys.fdkc());
        ConfigDescriptorBinder.fdki(this, DescriptorSource.fdkg());
    }

    public override ConfigGroup Group => ConfigGroup.Components;

    /// <summary>
    /// Name, ToolTip and Message are expression-bodied, so each read calls its member again rather
    /// than returning a stored value.
    /// </summary>
    public override string Name => aosj.fdkk();

    public override string ToolTip => aosk.fdkm();

    public override string Message => aosl.fdko();

    /// <summary>
    /// The return type allows null, but this override always returns the same constant.
    /// </summary>
    public override int? ToolId() => 10044;

    /// <summary>
    /// DefaultValue is metadata only: the backing field itself starts as false, so the true default
    /// takes effect only where something reads the attribute and assigns it.
    /// </summary>
    [RegistryValueName("addDataToCurMap")]
    [DefaultValue(true)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Configs_AddToMap_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Configs_AddToMap_Description))]
    public bool AddToMap
    {
        get => _AddToMap;
        set
        {
            _AddToMap = value;
        }
    }
    private bool _AddToMap;

    /// <summary>
    /// The setter accepts any value of the enum type, including numbers cast to it that match no
    /// named member.
    /// </summary>
    [RegistryValueName("gxTableType")]
    [DefaultValue(GxTableType.GxShapefileTableType)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Configs_OutputStorageType_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Configs_OutputStorageType_Description))]
    public GxTableType TableType
    {
        get => _TableType;
        set
        {
            _TableType = value;
        }
    }
    private GxTableType _TableType;

    [RegistryValueName("createSpatialIndex")]
    [DefaultValue(true)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.Configs_CreateSpatialIndex_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.Configs_CreateSpatialIndex_Description))]
    public bool CreateSpatialIndex
    {
        get => _CreateSpatialIndex;
        set
        {
            _CreateSpatialIndex = value;
        }
    }
    private bool _CreateSpatialIndex;

    /// <summary>
    /// Configurator.Configs resolves through the enclosing SoldeVik.TelroDor namespace, because
    /// only SoldeVik.TelroDor.Configurator is imported and not its Configs child.
    /// </summary>
    [RegistryValueName("Extent")]
    [DefaultValue(Configurator.Configs.ExtentSource.CurrentExtent)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_Extent_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_Extent_Description))]
    public Configurator.Configs.ExtentSource Extent
    {
        get => _Extent;
        set
        {
            _Extent = value;
        }
    }
    private Configurator.Configs.ExtentSource _Extent;

    /// <summary>
    /// The registry value name "CellType" differs from the property name, so the stored entry is
    /// keyed by "CellType" even though code reads CellShape.
    /// </summary>
    [RegistryValueName("CellType")]
    [DefaultValue(Configurator.Configs.CellType.Hexagonal)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_CellShape_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_CellShape_Description))]
    public Configurator.Configs.CellType CellShape
    {
        get => _CellShape;
        set
        {
            _CellShape = value;
        }
    }
    private Configurator.Configs.CellType _CellShape;

    [RegistryValueName("transparentPolygons")]
    [DefaultValue(true)]
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_TransparentPolygons_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_TransparentPolygons_Description))]
    public bool TransparentPolygons
    {
        get => _TransparentPolygons;
        set
        {
            _TransparentPolygons = value;
        }
    }
    private bool _TransparentPolygons;

    /// <summary>
    /// This property and GridRows have no registry value name or DefaultValue of their own; they
    /// hold nested objects, and the backing fields are null until something assigns them.
    /// </summary>
    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumns_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumns_Description))]
    public GridColumnConfig GridColumns
    {
        get => _GridColumns;
        set
        {
            _GridColumns = value;
        }
    }
    private GridColumnConfig _GridColumns;

    [LocalizedCategory(typeof(Resource), configName)]
    [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRows_DisplayName))]
    [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRows_Description))]
    public GridRowConfig GridRows
    {
        get => _GridRows;
        set
        {
            _GridRows = value;
        }
    }
    private GridRowConfig _GridRows;

    // Nested subconfigs.
    public sealed class GridColumnConfig : ResourceNamedConfig
    {
        /// <summary>
        /// Registry names here are "useColsCount" and "ColumnCount", while the row class uses
        /// "useRowsCount" and "RowCount", so the two classes' same-named properties keep distinct
        /// stored entries.
        /// </summary>
        [RegistryValueName("useColsCount")]
        [DefaultValue(true)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_UseCount_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_UseCount_Description))]
        public bool UseCount { get; set; }

        /// <summary>
        /// The setter takes any int, so zero or negative counts are accepted here.
        /// </summary>
        [RegistryValueName("ColumnCount")]
        [DefaultValue(10)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_Count_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_Count_Description))]
        public int Count { get; set; }

        [RegistryValueName("addColIndex")]
        [DefaultValue(true)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_AddIndex_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_AddIndex_Description))]
        public bool AddColumnIndex { get; set; }

        /// <summary>
        /// Unlike the shared GridConfig display-name keys of the other properties, this one uses a
        /// column-specific display-name key.
        /// </summary>
        [RegistryValueName("colIndexStyle")]
        [DefaultValue(Configurator.Configs.IndexStyle.NumberStartingWithZero)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_IndexStyle_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_IndexStyle_Description))]
        public Configurator.Configs.IndexStyle ColumnIndexStyle { get; set; }

        /// <summary>
        /// As an auto-property the string starts null; "X_INDEX" is only the attribute's default.
        /// </summary>
        [RegistryValueName("colIndexFieldName")]
        [DefaultValue("X_INDEX")]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_IndexFieldName_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_IndexFieldName_Description))]
        public string IndexFieldName { get; set; }

        /// <summary>
        /// Defaults to false here, while the matching row property defaults to true.
        /// </summary>
        [RegistryValueName("invertColsIndex")]
        [DefaultValue(false)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_InvertIndex_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridColumnConfig_InvertIndex_Description))]
        public bool InvertColumnsIndex { get; set; }
    }

    /// <summary>
    /// Mirrors GridColumnConfig property for property, sharing the GridConfig display-name keys but
    /// using row-specific description keys and registry names, with "Y_INDEX" and an inverted index
    /// as its defaults.
    /// </summary>
    public sealed class GridRowConfig : ResourceNamedConfig
    {
        [RegistryValueName("useRowsCount")]
        [DefaultValue(true)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_UseCount_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_UseCount_Description))]
        public bool UseCount { get; set; }

        [RegistryValueName("RowCount")]
        [DefaultValue(10)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_Count_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_Count_Description))]
        public int Count { get; set; }

        [RegistryValueName("addRowIndex")]
        [DefaultValue(true)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_AddIndex_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_AddIndex_Description))]
        public bool AddRowIndex { get; set; }

        [RegistryValueName("rowIndexStyle")]
        [DefaultValue(Configurator.Configs.IndexStyle.NumberStartingWithZero)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_IndexStyle_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_IndexStyle_Description))]
        public Configurator.Configs.IndexStyle RowIndexStyle { get; set; }

        [RegistryValueName("rowIndexFieldName")]
        [DefaultValue("Y_INDEX")]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_IndexFieldName_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_IndexFieldName_Description))]
        public string IndexFieldName { get; set; }

        [RegistryValueName("invertRowsIndex")]
        [DefaultValue(true)]
        [LocalizedDisplayName(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridConfig_InvertIndex_DisplayName))]
        [LocalizedDescription(typeof(Resource), nameof(Resource.CreateFishnetConfig_GridRowConfig_InvertIndex_Description))]
        public bool InvertRowsIndex { get; set; }
    }
}
