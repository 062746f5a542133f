/*
 * Defines one string constant per component, for code to compare against or use as a lookup key.
 * They are const fields, so the C# compiler copies each value into every assembly that reads it; a
 * changed value reaches callers only after they are rebuilt. Most values equal their field name,
 * but a few do not, so callers should use the constant rather than typing its name as text or
 * using nameof.
 */
namespace SoldeVik.TelroDor.Tools
{
    /// <summary>
    /// No two constants share a value, so a dictionary or switch keyed by these strings has no
    /// collisions. Keep that true when adding entries.
    /// </summary>
    public static class ComponentNames
    {
        public const string SplitPolylines = "SplitPolylines";
        public const string SplitPolygons = "SplitPolygons";
        public const string Polygons2Polylines = "Polygons2Polylines";
        public const string Features2Points = "Features2Points";
        public const string Points2Polylines = "Points2Polylines";
        public const string Points2Polygons = "Points2Polygons";
        public const string Polylines2Polygons = "Polylines2Polygons";
        public const string SplitLayerByAttributes = "SplitLayerByAttributes";
        public const string CalculateGeometry = "CalculateGeometry";
        public const string AddXYZ = "AddXYZ";
        public const string SortFeatures = "SortFeatures";
        public const string Export2Excel = "Export2Excel";
        public const string Export2File = "Export2File";
        public const string EraseFeatures = "EraseFeatures";
        public const string Identity = "Identity";
        public const string UpdatePolygonFeatures = "UpdatePolygonFeatures";
        public const string BuildThiessenPolygons = "BuildThiessenPolygons";
        public const string ConvexHull = "ConvexHull";
        public const string ConcaveHull = "ConcaveHull";
        /// <summary>
        /// The value has a suffix the field name lacks: Customize holds "CustomizeTelroDor" and
        /// Register below holds "RegisterTelroDor", so nameof(Customize) would not match either.
        /// </summary>
        public const string Customize = "CustomizeTelroDor";
        public const string Register = "RegisterTelroDor";
        public const string Help = "Help";
        public const string About = "About";
        public const string EditInExcel = "EditInExcel";
        public const string ImportEditsFromExcel = "ImportEditsFromExcel";
        public const string CopyProperties = "CopyProperties";
        public const string CopySymbology = "CopySymbology";
        public const string CopyLabels = "CopyLabels";
        public const string PasteProperties = "PasteProperties";
        public const string GoToGoogleMaps = "GoToGoogleMaps";
        public const string GoToMicrosoftBingMaps = "GoToMicrosoftBingMaps";
        public const string GoToGoogleEarth = "GoToGoogleEarth";
        public const string GoToGoogleEarthWeb = "GoToGoogleEarthWeb";
        public const string GoToArcGisEarth = "GoToArcGisEarth";
        public const string GoToOpenStreetMap = "GoToOpenStreetMap";
        public const string DivideOverlappingAreas = "DivideOverlappingAreas";
        public const string CenterLines = "CenterLines";
        public const string SquareOffPolygons = "SquareOffPolygons";
        public const string CalculatePolygonWidth = "CalculatePolygonWidth";
        public const string SymbolRotation = "SymbolRotation";
        public const string AlignPolygons = "AlignPolygons";
        public const string AttractFeatures = "AttractFeatures";
        public const string OutsideCenterLines = "OutsideCenterLines";
        public const string ScaleManager = "ScaleManager";
        public const string CreateFishnet = "CreateFishnet";
        public const string ExportDataToKML = "ExportDataToKML";
        public const string ImportDataFromKML = "ImportDataFromKML";
        /// <summary>
        /// The value adds a Build prefix: WeightedThiessenPolygons holds
        /// "BuildWeightedThiessenPolygons", and ConstrainedThiessenPolygons follows the same
        /// pattern, like BuildThiessenPolygons above.
        /// </summary>
        public const string WeightedThiessenPolygons = "BuildWeightedThiessenPolygons";
        public const string ConstrainedThiessenPolygons = "BuildConstrainedThiessenPolygons";
        public const string MultiRenaming = "MultiRenaming";
        public const string ShowInCatalog = "ShowInCatalog";
        public const string ShowInFolder = "ShowInFolder";
        public const string EyeDropper = "EyeDropper";
        public const string ExportCoordinates = "ExportCoordinates";
        public const string ModifyTable = "ModifyTable";
        public const string ImportFields = "ImportFields";
        /// <summary>
        /// Letter case varies among the GPX entries: AddGpx holds "AddGPX", so an ordinal,
        /// case-sensitive comparison with "AddGpx" fails.
        /// </summary>
        public const string Gpx = "Gpx";
        public const string AddGpx = "AddGPX";
        public const string ImportFromGPX = "ImportFromGPX";
        public const string ExportToGPX = "ExportToGPX";
        public const string MakeLayersOnlySelectable = "MakeLayersOnlySelectable";
        public const string MakeAllLayersSelectable = "MakeAllLayersSelectable";
        public const string MakeLayersOnlyEditable = "MakeLayersOnlyEditable";
        public const string MakeAllLayersEditable = "MakeAllLayersEditable";
        public const string ShowNodes = "ShowNodes";
        public const string ShowDirections = "ShowDirections";
        public const string HideAll = "HideAll";
        public const string IdentifyPro = "IdentifyPro";
        public const string FillHoles = "FillHoles";
        public const string DomainManager = "DomainManager";
        public const string DomainValues2Table = "DomainValues2Table";
        public const string Table2Domain = "Table2Domain";
        public const string Table2RangeValues = "Table2RangeValues";
        public const string Table2CodedValues = "Table2CodedValues";
        public const string DataSourceManager = "DataSourceManager";
        /// <summary>
        /// Near is a prefix of NearUpdate, NearSpiderDiagram and NearNewTable, so a match by prefix
        /// rather than full equality would select all four.
        /// </summary>
        public const string Near = "Near";
        public const string NearUpdate = "NearUpdate";
        public const string NearSpiderDiagram = "NearSpiderDiagram";
        public const string NearNewTable = "NearNewTable";
        public const string FindDuplicates = "FindDuplicates";
        /// <summary>
        /// Export2Excel is a prefix of this value, so a StartsWith test on "Export2Excel" matches
        /// both, while ordinal equality keeps them apart.
        /// </summary>
        public const string Export2ExcelMultiple = "Export2ExcelMultiple";
    }
}
