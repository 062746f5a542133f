/*
 * Declares the settings of the Create Fishnet tool: what to do with the output, where the extent
 * comes from, the cell shape, and separate column and row settings held in two nested classes.
 * Each setting carries an alias, resource keys for its display name and description, and usually a
 * DefaultValue. All top-level settings share one category key, Name_, so an editor groups them
 * together. The constructor only fills the created column and row names from resources; the rest
 * comes from the base class and the attributes.
 */
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Resources;


namespace SoldeVik.TelroDor.Configurator.Configs
{
	[Master("Create Fishnet")]
	public sealed class CreateFishnetConfig : Base.TopConfig
	{
		/// <summary>
		/// Resource key used as the category of every top-level setting, so changing it moves all
		/// of them at once.
		/// </summary>
		private const string Name_ = "CreateFishnetConfig_Name";

		///////////////////////////////////////////////////////////////////////
		internal CreateFishnetConfig(ConfigContext context) : base(context)
		{
			// Both names are read from Resource once, at construction, not on each access.
			CREATED_COLS_NAME = Resource.Cols_Name;
			CREATED_ROWS_NAME = Resource.Rows_Name;
		}

		///////////////////////////////////////////////////////////////////////
		public override ConfigGroup Group { get { return ConfigGroup.Components; } }

		public override string Name { get { return Resource.CreateFishnet_DisplayName; } }

		public override string ToolTip { get { return Resource.CreateFishnet_ToolTip; } }

		public override string Message { get { return Resource.CreateFishnet_Message; } }

		public override int? GetHelpId() { return 10044; }

		///////////////////////////////////////////////////////////////////////
		[Alias("addDataToCurMap")]
		[ItemDescription(typeof(Resource), "Configs_AddToMap_Description")]
		[ItemName(typeof(Resource), "Configs_AddToMap_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(true)]
		public bool AddToMap { get; set; }

		/// <summary>
		/// Like the other DefaultValue attributes here, this one does not assign the property; it
		/// only takes effect when something reads the attribute, as CustomPropertyDescriptor's
		/// constructor does.
		/// </summary>
		[Alias("gxTableType")]
		[ItemDescription(typeof(Resource), "Configs_OutputStorageType_Description")]
		[ItemName(typeof(Resource), "Configs_OutputStorageType_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(GxTableType.GxShapefileTableType)]
		public GxTableType OutputStorageType { get; set; }

		[Alias("createSpatialIndex")]
		[ItemDescription(typeof(Resource), "Configs_CreateSpatialIndex_Description")]
		[ItemName(typeof(Resource), "Configs_CreateSpatialIndex_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(true)]
		public bool CreateSpatialIndex { get; set; }

		[Alias("Extent")]
		[ItemDescription(typeof(Resource), "CreateFishnetConfig_Extent_Description")]
		[ItemName(typeof(Resource), "CreateFishnetConfig_Extent_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(ExtentSource.CurrentExtent)]
		public ExtentSource Extent { get; set; }
		
		[Alias("CellType")]
		[ItemDescription(typeof(Resource), "CreateFishnetConfig_CellShape_Description")]
		[ItemName(typeof(Resource), "CreateFishnetConfig_CellShape_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(CellType.Hexagonal)]
		public CellType CellShape { get; set; }

		[Alias("transparentPolygons")]
		[ItemDescription(typeof(Resource), "CreateFishnetConfig_TransparentPolygons_Description")]
		[ItemName(typeof(Resource), "CreateFishnetConfig_TransparentPolygons_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		[DefaultValue(true)]
		public bool TransparentPolygons { get; set; }
		
		/// <summary>
		/// GridColumns and GridRows have no DefaultValue of their own; the defaults live on their
		/// members.
		/// </summary>
		[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumns_Description")]
		[ItemName(typeof(Resource), "CreateFishnetConfig_GridColumns_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		public GridColumnsConfig GridColumns { get; set; }

		[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRows_Description")]
		[ItemName(typeof(Resource), "CreateFishnetConfig_GridRows_DisplayName")]
		[ItemCategory(typeof(Resource), Name_)]
		public GridRowsConfig GridRows { get; set; }

		///////////////////////////////////////////////////////////////////////
		public sealed class GridColumnsConfig : BaseTypeConverterAttribute
		{
			/// <summary>
			/// Display-name keys (GridConfig_*) are shared with GridRowsConfig while description
			/// keys are per axis, so a wording change to a shared name shows on both.
			/// </summary>
			[Alias("useColsCount")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_UseCount_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_UseCount_DisplayName")]
			[DefaultValue(true)]
			public bool UseCount { get; set; }

			/// <summary>
			/// Both axes default to UseCount true with Count 10, so an untouched config asks for 10
			/// columns and 10 rows.
			/// </summary>
			[Alias("ColumnCount")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_Count_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_Count_DisplayName")]
			[DefaultValue(10)]
			public int Count { get; set; }

			[Alias("addColIndex")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_AddIndex_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_AddIndex_DisplayName")]
			[DefaultValue(true)]
			public bool AddIndex { get; set; }

			/// <summary>
			/// Unlike the other column settings, IndexStyle has its own display-name key rather
			/// than a shared GridConfig one.
			/// </summary>
			[Alias("colIndexStyle")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_IndexStyle_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_IndexStyle_DisplayName")]
			[DefaultValue(IndexStyle.NumberStartingWithZero)]
			public IndexStyle IndexStyle { get; set; }

			/// <summary>
			/// Defaults to X_INDEX here and Y_INDEX for rows, so the two index fields get different
			/// names unless a user sets them equal.
			/// </summary>
			[Alias("colIndexFieldName")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_IndexFieldName_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_IndexFieldName_DisplayName")]
			[DefaultValue("X_INDEX")]
			public string IndexFieldName { get; set; }

			/// <summary>
			/// Columns default to InvertIndex false while rows default to true, so the two axes
			/// start with opposite index direction.
			/// </summary>
			[Alias("invertColsIndex")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridColumnConfig_InvertIndex_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_InvertIndex_DisplayName")]
			[DefaultValue(false)]
			public bool InvertIndex { get; set; }
		}

		/// <summary>
		/// Mirrors GridColumnsConfig member for member with row-specific aliases and descriptions;
		/// keep the two in step when adding a setting.
		/// </summary>
		public sealed class GridRowsConfig : BaseTypeConverterAttribute
		{
			[Alias("useRowsCount")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRowConfig_UseCount_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_UseCount_DisplayName")]
			[DefaultValue(true)]
			public bool UseCount { get; set; }

			[Alias("RowCount")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRowConfig_Count_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_Count_DisplayName")]
			[DefaultValue(10)]
			public int Count { get; set; }

			[Alias("addRowIndex")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRowConfig_AddIndex_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_AddIndex_DisplayName")]
			[DefaultValue(true)]
			public bool AddIndex { get; set; }

			[Alias("rowIndexStyle")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRowConfig_IndexStyle_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridRowConfig_IndexStyle_DisplayName")]
			[DefaultValue(IndexStyle.NumberStartingWithZero)]
			public IndexStyle IndexStyle { get; set; }

			[Alias("rowIndexFieldName")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRowConfig_IndexFieldName_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_IndexFieldName_DisplayName")]
			[DefaultValue("Y_INDEX")]
			public string IndexFieldName { get; set; }

			/// <summary>
			/// Defaults to true, the opposite of GridColumnsConfig.InvertIndex.
			/// </summary>
			[Alias("invertRowsIndex")]
			[ItemDescription(typeof(Resource), "CreateFishnetConfig_GridRowConfig_InvertIndex_Description")]
			[ItemName(typeof(Resource), "CreateFishnetConfig_GridConfig_InvertIndex_DisplayName")]
			[DefaultValue(true)]
			public bool InvertIndex { get; set; }
		}
	}
}
