/*
 * Maps tool types to fixed metadata records and returns them by type. A static constructor fills a
 * table once. It pairs each tool's Type with a CategorizedTool (name, ToolCategory2 group, help
 * id, optional command id), or, for the four Settings types at its end, a SimpleTool with no
 * category. GetToolByType is the only read path: it validates the requested type, looks it up and
 * casts the stored record to the caller's requested interface, throwing instead of returning null
 * when any step fails. ToolInfoBase holds the shared fields, and its explicit ITool.ToolbarId
 * reads the same value as CommandId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

internal static partial class ToolCatalog
{
	/// <summary>
	/// Has no instance state and exposes no member that adds or removes entries once the static
	/// constructor has finished.
	/// </summary>
	public static class ToolRegistry
	{
		/// <summary>
		/// Keys are Type objects, and lookups go by type because name strings repeat across
		/// entries: both FeaturesToPoints entries share one, as do the two zonal statistics
		/// entries. Assigned only in the static constructor.
		/// </summary>
		private static readonly IReadOnlyDictionary<Type, ITool> registrations;

		/// <summary>
		/// Returns the record registered for type, cast to T, so T decides how much the caller
		/// sees. ITool matches every stored record, ICategorizedTool or CategorizedTool only the
		/// category entries, and ISimpleTool or SimpleTool only the four settings entries. Example:
		/// if SplitPolygonsTool passes the IDisplayable check,
		/// GetToolByType&lt;ICategorizedTool&gt;(typeof(SplitPolygonsTool)) yields Name
		/// "soldevik_geometry_splitPolygons", Category GeometryTools, HelpId 347 and ToolbarId
		/// 10080. Asking for ISimpleTool with the same type passes every check up to the cast and
		/// then throws.
		/// </summary>
		public static T GetToolByType<T>(Type type) where T : class, ITool
		{
			// Checked first because every later exception message reads type.Name.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			// IsAssignableFrom is true when type is IDisplayable itself or implements or derives
			// from it. Any other type gets an ArgumentException before the table is consulted,
			// even if it is a key there.
			if (!typeof(IDisplayable).IsAssignableFrom(type))
			{
				throw new ArgumentException(typeof(IDisplayable).Name + " not assignable from " + type.Name, "type");
			}
			ITool value = default(ITool);
			// TryGetValue avoids the indexer's KeyNotFoundException, so a missing type raises
			// InvalidOperationException with its name instead. The match is on the exact Type, so
			// a subclass of a registered tool type is not found.
			if (!registrations.TryGetValue(type, out value))
			{
				throw new InvalidOperationException("Registration missing for " + type.Name);
			}
			// as T gives null instead of throwing when the stored record does not implement T, for
			// example a SimpleTool requested as ICategorizedTool. Every stored value is a newly
			// constructed record, so null here can only mean a kind mismatch.
			T tool = value as T;
			if (tool != null)
			{
				return tool;
			}
			// Reached only when the type is registered but its record does not implement T.
			throw new InvalidOperationException("Registration has an unexpected kind for " + type.Name);
		}

		/// <summary>
		/// The runtime runs this once, before the first access to registrations, so every
		/// GetToolByType call sees the complete table. An exception thrown here would surface as a
		/// TypeInitializationException and leave ToolRegistry unusable for the rest of the process.
		/// </summary>
		static ToolRegistry()
		{
			// Filled through the indexer instead of Add, so a type assigned twice keeps the later
			// record and no exception is raised.
			Dictionary<Type, ITool> obj = new Dictionary<Type, ITool>();
			// Every pair below follows one pattern. It takes a tool's Type with typeof and stores
			// a record built from a name string, a ToolCategory2 group, a help id and, where
			// given, a command id that becomes both CommandId and ToolbarId.
			Type typeFromHandle = typeof(SoldeVik.TelroDor.Tools.SplitPolylines.SplitPolylinesTool);
			obj[typeFromHandle] = new CategorizedTool("soldevik_grpTab_analysis_splitPolylines", ToolCategory2.GeometryTools, 16001, 10052);
			Type typeFromHandle2 = typeof(SoldeVik.TelroDor.Tools.SplitPolygons.SplitPolygonsTool);
			obj[typeFromHandle2] = new CategorizedTool("soldevik_geometry_splitPolygons", ToolCategory2.GeometryTools, 347, 10080);
			Type typeFromHandle3 = typeof(SoldeVik.TelroDor.Tools.PolygonsToPolylines.PolygonsToPolylinesTool);
			// With no fourth argument, commandId takes the constructor default of -1, so this
			// record reports HelpId 14000, CommandId -1 and ToolbarId -1.
			obj[typeFromHandle3] = new CategorizedTool("soldevik_grpTab_conversion_PolygonBoundary2PolylineBoundary", ToolCategory2.ConversionTools, 14000);
			// This UI type and FeaturesToPointsTool in the next pair get an identical name,
			// category and help id; they stay separate entries only because the key is the Type.
			Type typeFromHandle4 = typeof(SoldeVik.TelroDor.Tools.FeaturesToPoints.FeaturesToPointsUiTool);
			obj[typeFromHandle4] = new CategorizedTool("soldevik_grpTab_ConvertXToFeatures_FeaturesToPointsTool", ToolCategory2.ConversionTools, 15600);
			Type typeFromHandle5 = typeof(SoldeVik.TelroDor.Tools.FeaturesToPoints.FeaturesToPointsTool);
			obj[typeFromHandle5] = new CategorizedTool("soldevik_grpTab_ConvertXToFeatures_FeaturesToPointsTool", ToolCategory2.ConversionTools, 15600);
			// The two variants below keep help id 15600 but each has its own name string.
			Type typeFromHandle6 = typeof(SoldeVik.TelroDor.Tools.FeaturesToPoints.FeaturesToPointsTool_EqPointsInterval);
			obj[typeFromHandle6] = new CategorizedTool("soldevik_grpTab_ConvertFeaturesToPoints_FeaturesToPointsEqInterval", ToolCategory2.ConversionTools, 15600);
			Type typeFromHandle7 = typeof(SoldeVik.TelroDor.Tools.FeaturesToPoints.FeaturesToPointsTool_EqPointsNumber);
			obj[typeFromHandle7] = new CategorizedTool("soldevik_grpTab_ConvertFeaturesToPoints_FeaturesToPointsEqNumber", ToolCategory2.ConversionTools, 15600);
			Type typeFromHandle8 = typeof(SoldeVik.TelroDor.Tools.PointsToPolylines.Points2PolylinesTool);
			obj[typeFromHandle8] = new CategorizedTool("soldevik_grpTab_conversion_Points2Polylines", ToolCategory2.ConversionTools, 14200);
			Type typeFromHandle9 = typeof(SoldeVik.TelroDor.Tools.PointsToPolygons.Points2PolygonsTool);
			obj[typeFromHandle9] = new CategorizedTool("soldevik_grpTab_conversion_Points2Polygons", ToolCategory2.ConversionTools, 14100);
			Type typeFromHandle10 = typeof(SoldeVik.TelroDor.Tools.PolylinesToPolygons.Polylines2PolygonsTool);
			obj[typeFromHandle10] = new CategorizedTool("soldevik_grpTab_conversion_Polylines2Polygons", ToolCategory2.ConversionTools, 13900);
			Type typeFromHandle11 = typeof(SoldeVik.TelroDor.Tools.SplitLayerByAttributes.SplitLayerByAttributesTool);
			obj[typeFromHandle11] = new CategorizedTool("soldevik_grpTab_conversion_splitLayerByAttributes", ToolCategory2.ConversionTools, 16645);
			Type typeFromHandle12 = typeof(SoldeVik.TelroDor.Tools.DivideOverlappingAreas.SplitOverlappingPolygonsTool);
			obj[typeFromHandle12] = new CategorizedTool("soldevik_siplitOverlappingPolygons_headerCaption", ToolCategory2.GeometryTools, 16690);
			Type typeFromHandle13 = typeof(SoldeVik.TelroDor.Tools.CenterLines.ConvertPolygonsToCenterLinesTool);
			obj[typeFromHandle13] = new CategorizedTool("soldevik_convert2polyines_header_caption", ToolCategory2.AnalysisTools, 16695);
			Type typeFromHandle14 = typeof(SoldeVik.TelroDor.Tools.SquareOffPolygons.SquareOffPolygonsTool);
			obj[typeFromHandle14] = new CategorizedTool("soldevik_squareOffPolygons_headerCaption", ToolCategory2.GeometryTools, 16694);
			Type typeFromHandle15 = typeof(SoldeVik.TelroDor.Tools.CalculateGeometry.CalculateGeometryTool);
			obj[typeFromHandle15] = new CategorizedTool("soldevik_calcGeom_headerCaption", ToolCategory2.FeatureTools, 10000, 10001);
			Type typeFromHandle16 = typeof(SoldeVik.TelroDor.Tools.AddXYZ.AddXYZTool);
			obj[typeFromHandle16] = new CategorizedTool("soldevik_addxyz_headerCaption", ToolCategory2.FeatureTools, 10100, 10002);
			Type typeFromHandle17 = typeof(SoldeVik.TelroDor.Tools.TableToExcel.Table2ExcelTool);
			obj[typeFromHandle17] = new CategorizedTool("soldevik_togglepane_table2Excel_label", ToolCategory2.ImportExportTools, 15300, 10040);
			Type typeFromHandle18 = typeof(SoldeVik.TelroDor.Tools.ExportToFile.Export2FileTool);
			obj[typeFromHandle18] = new CategorizedTool("soldevik_grpTab_exportToFile_headerCaption", ToolCategory2.ImportExportTools, 16000, 10050);
			Type typeFromHandle19 = typeof(SoldeVik.TelroDor.Tools.EraseFeatures.EraseFeaturesTool);
			obj[typeFromHandle19] = new CategorizedTool("soldevik_grpTab_erase", ToolCategory2.OverlayTools, 9700, 10037);
			Type typeFromHandle20 = typeof(SoldeVik.TelroDor.Tools.Identity.IdentityTool);
			obj[typeFromHandle20] = new CategorizedTool("soldevik_overlay_identity_framework_caption", ToolCategory2.OverlayTools, 15200, 10038);
			Type typeFromHandle21 = typeof(SoldeVik.TelroDor.Tools.UpdatePolygonFeatures.UpdatePolygonFeaturesTool);
			obj[typeFromHandle21] = new CategorizedTool("soldevik_updatepolygonfeatures_headerCaption", ToolCategory2.OverlayTools, 9701);
			Type typeFromHandle22 = typeof(SoldeVik.TelroDor.Tools.BuildThiessenPolygons.BuildThiessenPolygonsTool);
			obj[typeFromHandle22] = new CategorizedTool("soldevik_grpTab_thiessenPolygon", ToolCategory2.AnalysisTools, 16002, 10054);
			Type typeFromHandle23 = typeof(SoldeVik.TelroDor.Tools.CreateFishnet.CreateFishnetTool);
			obj[typeFromHandle23] = new CategorizedTool("soldevik_grpTab_createFishnet", ToolCategory2.AnalysisTools, 15400, 10044);
			Type typeFromHandle24 = typeof(SoldeVik.TelroDor.Tools.ConvexHull.ConvexHullTool);
			obj[typeFromHandle24] = new CategorizedTool("soldevik_convexHull_headerCaption", ToolCategory2.AnalysisTools, 12400);
			Type typeFromHandle25 = typeof(SoldeVik.TelroDor.Tools.KML.Export2KmlTool);
			obj[typeFromHandle25] = new CategorizedTool("soldevik_grpTab_exportToKML", ToolCategory2.ImportExportTools, 16632);
			Type typeFromHandle26 = typeof(SoldeVik.TelroDor.Tools.KML.ImportFromKmlTool);
			obj[typeFromHandle26] = new CategorizedTool("soldevik_grpTab_importFromKML", ToolCategory2.ImportExportTools, 345);
			Type typeFromHandle27 = typeof(SoldeVik.TelroDor.Tools.ConvexHull.ConvexHullTool);
			obj[typeFromHandle27] = new CategorizedTool("soldevik_convexHull_headerCaption", ToolCategory2.AnalysisTools, 12400);
			Type typeFromHandle28 = typeof(SoldeVik.TelroDor.Tools.ConcaveHull.ConcaveHullTool);
			obj[typeFromHandle28] = new CategorizedTool("soldevik_concaveHull_headerCaption", ToolCategory2.AnalysisTools, 16689);
			Type typeFromHandle29 = typeof(SoldeVik.TelroDor.Tools.AlignPolygons.AlignPolygonsTool);
			obj[typeFromHandle29] = new CategorizedTool("soldevik_grpTab_analysis_AlignPolygons", ToolCategory2.GeometryTools, 16699);
			Type typeFromHandle30 = typeof(SoldeVik.TelroDor.Tools.AttractFeatures.AttractFeaturesTool);
			obj[typeFromHandle30] = new CategorizedTool("soldevik_attractFeatures_ribbon_LargeCallout", ToolCategory2.GeometryTools, 16700);
			Type typeFromHandle31 = typeof(SoldeVik.TelroDor.Tools.CalculatePolygonWidth.CalculatePolygonWidthTool);
			obj[typeFromHandle31] = new CategorizedTool("soldevik_calculatewidth_ribbon_LargeCallout", ToolCategory2.AnalysisTools, 16701);
			Type typeFromHandle32 = typeof(SoldeVik.TelroDor.Tools.SymbolRotation.SymbolRotationTool);
			obj[typeFromHandle32] = new CategorizedTool("soldevik_rotateLabels_ribbon_LargeCallout", ToolCategory2.MapTools, 16702);
			Type typeFromHandle33 = typeof(SoldeVik.TelroDor.Tools.OutsideCenterLines.OutsideCenterLinesTool);
			obj[typeFromHandle33] = new CategorizedTool("soldevik_outsideCenterLines_ribbon_LargeCallout", ToolCategory2.AnalysisTools, 16703);
			Type typeFromHandle34 = typeof(SoldeVik.TelroDor.Tools.GoTo.GoToGoogleEarthWebTool);
			// Here -1 is passed as helpId and commandId is omitted, so HelpId, CommandId and
			// ToolbarId all report -1.
			obj[typeFromHandle34] = new CategorizedTool("soldevik_mapTitle_goTo_GoogleEarthWeb", ToolCategory2.GoToTools, -1);
			Type typeFromHandle35 = typeof(SoldeVik.TelroDor.Tools.ScaleManager.MapScaleManagerTool);
			obj[typeFromHandle35] = new CategorizedTool("soldevik_mapTitle_dataTool_scaleManager", ToolCategory2.MapTools, 16688);
			Type typeFromHandle36 = typeof(SoldeVik.TelroDor.Tools.WeightedThiessenPolygons.WeightedThiessenPolygonsTool);
			obj[typeFromHandle36] = new CategorizedTool("soldevik_weightedThiessenPolygons_ribbon_showLargeCallout", ToolCategory2.AnalysisTools, 16708, 10211);
			Type typeFromHandle37 = typeof(SoldeVik.TelroDor.Tools.ConstrainedThiessenPolygons.ConstrainedThiessenPolygonsTool);
			obj[typeFromHandle37] = new CategorizedTool("mmu_constrained_polygons_LargeCallout", ToolCategory2.AnalysisTools, 16709);
			Type typeFromHandle38 = typeof(SoldeVik.TelroDor.Tools.ExportCoordinates.ExportCoordinatesTool);
			obj[typeFromHandle38] = new CategorizedTool("exp_coords_LargeCallout", ToolCategory2.ImportExportTools, 16711);
			Type typeFromHandle39 = typeof(SoldeVik.TelroDor.Tools.GPX.Import.ImportFromGpxTool);
			obj[typeFromHandle39] = new CategorizedTool("importfromgpx_lblTitle", ToolCategory2.ImportExportTools, 16712);
			Type typeFromHandle40 = typeof(SoldeVik.TelroDor.Tools.GPX.ExportToGpx.Export2GpxTool);
			obj[typeFromHandle40] = new CategorizedTool("exporttogpx_lblTitle", ToolCategory2.ImportExportTools, 16713);
			Type typeFromHandle41 = typeof(SoldeVik.TelroDor.Tools.MapOverlay.ShowNodesTool);
			obj[typeFromHandle41] = new CategorizedTool("soldevik_showNodes_ribbon_LargeCallout", ToolCategory2.MapTools, 16679, 10011);
			Type typeFromHandle42 = typeof(SoldeVik.TelroDor.Tools.MapOverlay.ShowDirectionsTool);
			obj[typeFromHandle42] = new CategorizedTool("soldevik_showDirections_ribbon_LargeCallout", ToolCategory2.MapTools, 16680, 10051);
			Type typeFromHandle43 = typeof(SoldeVik.TelroDor.Tools.FillHoles.FillHolesTool);
			obj[typeFromHandle43] = new CategorizedTool("soldevik_fillholes_ribbon_LargeCallout", ToolCategory2.AnalysisTools, 16714);
			Type typeFromHandle44 = typeof(SoldeVik.TelroDor.Tools.DomainManagerTool);
			obj[typeFromHandle44] = new CategorizedTool("soldevik_grpTab_dataTool_domainManager", ToolCategory2.DataTools, 16670, 10209);
			Type typeFromHandle45 = typeof(SoldeVik.TelroDor.Tools.Table2DomainTool);
			obj[typeFromHandle45] = new CategorizedTool("soldevik_table2Domain_ribbon_LargeCallout", ToolCategory2.DataTools, -1);
			Type typeFromHandle46 = typeof(SoldeVik.TelroDor.Tools.Table2CodedValuesTool);
			obj[typeFromHandle46] = new CategorizedTool("soldevik_table2coded_ribbon_LargeCallout", ToolCategory2.DataTools, -1);
			Type typeFromHandle47 = typeof(SoldeVik.TelroDor.Tools.Table2RangeValuesTool);
			obj[typeFromHandle47] = new CategorizedTool("soldevik_table2Range_ribbon_LargeCallout", ToolCategory2.DataTools, -1);
			Type typeFromHandle48 = typeof(SoldeVik.TelroDor.Tools.DomainValues2TableTool);
			obj[typeFromHandle48] = new CategorizedTool("soldevik_domainValues2Table_ribbon_LargeCallout", ToolCategory2.DataTools, -1);
			Type typeFromHandle49 = typeof(SoldeVik.TelroDor.Tools.DataSourceManager.DataSourceManagerTool);
			obj[typeFromHandle49] = new CategorizedTool("soldevik_grpTab_dataTool_dataSourceManager", ToolCategory2.DataTools, 342, 10068);
			Type typeFromHandle50 = typeof(SoldeVik.TelroDor.Tools.IdentifyPro.IdentifyProTool);
			obj[typeFromHandle50] = new CategorizedTool("soldevik_identifyPro_ribbon", ToolCategory2.MapTools, 14400);
			Type typeFromHandle51 = typeof(SoldeVik.TelroDor.Tools.ModifyTable.ModifyTableTool);
			obj[typeFromHandle51] = new CategorizedTool("soldevik_grpTab_modifyTable_caption", ToolCategory2.TableTools, 16705);
			Type typeFromHandle52 = typeof(SoldeVik.TelroDor.Tools.ModifyTable.ImportFieldsTool);
			obj[typeFromHandle52] = new CategorizedTool("soldevik_importFields_Command", ToolCategory2.TableTools, -1);
			Type typeFromHandle53 = typeof(SoldeVik.TelroDor.Tools.Near.NearUITool);
			obj[typeFromHandle53] = new CategorizedTool("soldevik_grpTab_nearTableLblTitle", ToolCategory2.OverlayTools, 16661);
			Type typeFromHandle54 = typeof(SoldeVik.TelroDor.Tools.Near.NearUpdateTool);
			obj[typeFromHandle54] = new CategorizedTool("soldevik_grpTab_nearTableUpdateTable", ToolCategory2.OverlayTools, -1);
			Type typeFromHandle55 = typeof(SoldeVik.TelroDor.Tools.Near.NearSpiderDiagramTool);
			obj[typeFromHandle55] = new CategorizedTool("soldevik_grpTab_Overlay_Near_spiderDiagram", ToolCategory2.OverlayTools, -1);
			Type typeFromHandle56 = typeof(SoldeVik.TelroDor.Tools.Near.NearNewTableTool);
			obj[typeFromHandle56] = new CategorizedTool("soldevik_grpTab_nearTableGenerate", ToolCategory2.OverlayTools, -1);
			Type typeFromHandle57 = typeof(SoldeVik.TelroDor.Tools.TableToExcel.Table2ExcelMultipleTool);
			obj[typeFromHandle57] = new CategorizedTool("soldevik_grpTab_TablesToExcel_toggleEmbTool", ToolCategory2.ImportExportTools, -1);
			Type typeFromHandle58 = typeof(SoldeVik.TelroDor.Tools.SortFeatures.SortFeaturesTool);
			obj[typeFromHandle58] = new CategorizedTool("soldevik_grpTab_sort_DockPaneButton_Label", ToolCategory2.FeatureTools, 340, 10065);
			Type typeFromHandle59 = typeof(SoldeVik.TelroDor.Tools.FindDuplicates.FindDuplicatesTool);
			obj[typeFromHandle59] = new CategorizedTool("soldevik_grpTab_findDups_DockPaneButton_Label", ToolCategory2.FeatureTools, 16004, 10066);
			Type typeFromHandle60 = typeof(SoldeVik.TelroDor.Tools.EditInExcel.EditInExcelTool);
			obj[typeFromHandle60] = new CategorizedTool("soldevik_grpTab_editInExcel_DockPaneButton_Label", ToolCategory2.TableTools, 16715, 10212);
			Type typeFromHandle61 = typeof(RasterStatisticsTool);
			obj[typeFromHandle61] = new CategorizedTool("soldevik_pixelFilter_ribbon_LargeCallout", ToolCategory2.RasterTools, 16643);
			Type typeFromHandle62 = typeof(SoldeVik.TelroDor.Tools.IntersectionPoints.IntersectionPointsTool);
			obj[typeFromHandle62] = new CategorizedTool("soldevik_intersectionPoints_ribbon_LargeCallo", ToolCategory2.AnalysisTools, 16644, 10210);
			Type typeFromHandle63 = typeof(SoldeVik.TelroDor.Tools.SplitMultipartShapes.Multipart2SinglepartTool);
			obj[typeFromHandle63] = new CategorizedTool("soldevik_multipart2singlepart_ribbon_LargeCallou", ToolCategory2.GeometryTools, 13800);
			Type typeFromHandle64 = typeof(SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics.ExtractRasterZonalStatisticsUITool);
			obj[typeFromHandle64] = new CategorizedTool("soldevik_extractRasterZonalStatistics_ribbon_LargeCa", ToolCategory2.RasterTools, 16652);
			Type typeFromHandle65 = typeof(RasterZonalStatisticsWorkflowTool);
			obj[typeFromHandle65] = new CategorizedTool("cor_DockPaneButton_Label", ToolCategory2.RasterTools, -1);
			Type typeFromHandle66 = typeof(ZonalStatisticsRunner);
			obj[typeFromHandle66] = new CategorizedTool("soldevik_extractRasterZonalStatistics_ribbon_LargeCa", ToolCategory2.RasterTools, -1);
			Type typeFromHandle67 = typeof(SoldeVik.TelroDor.Tools.GridFromPoints.GridFromPointsTool);
			obj[typeFromHandle67] = new CategorizedTool("soldevik_grpTab_grid_gridFromPoints", ToolCategory2.RasterTools, 350, 10082);
			Type typeFromHandle68 = typeof(SoldeVik.TelroDor.Tools.GridFromContours.GridFromContoursTool);
			obj[typeFromHandle68] = new CategorizedTool("soldevik_grpTab_surface_gridFromContours", ToolCategory2.RasterTools, 11700, 10015);
			Type typeFromHandle69 = typeof(SoldeVik.TelroDor.Tools.GridToContours.GridToContoursTool);
			obj[typeFromHandle69] = new CategorizedTool("soldevik_grpTab_surface_gridToContours", ToolCategory2.RasterTools, 11600, 10012);
			Type typeFromHandle70 = typeof(SoldeVik.TelroDor.Tools.EliminateSlivers.EliminateSliversTool);
			obj[typeFromHandle70] = new CategorizedTool("soldevik_grpTab_analysis_eliminateSlivers", ToolCategory2.AnalysisTools, 16671);
			Type typeFromHandle71 = typeof(SoldeVik.TelroDor.Tools.FindMultipart.FindMultipartFeaturesTool);
			obj[typeFromHandle71] = new CategorizedTool("soldevik_grpTab_searchTools_findMultipartTool", ToolCategory2.SearchTools, 16657);
			Type typeFromHandle72 = typeof(SoldeVik.TelroDor.Tools.ShapesToCentroids.ShapesToCentroidsTool);
			obj[typeFromHandle72] = new CategorizedTool("soldevik_grpTab_conversion_Shapes2Centroids", ToolCategory2.ConversionTools, 14300);
			Type typeFromHandle73 = typeof(SoldeVik.TelroDor.Tools.TableStatistics.TableStatisticsTool);
			obj[typeFromHandle73] = new CategorizedTool("soldevik_grpTab_tblStats_to", ToolCategory2.TableTools, 14800);
			Type typeFromHandle74 = typeof(SoldeVik.TelroDor.Tools.RandomSamplingPoints.RandomSamplingPointsTool);
			obj[typeFromHandle74] = new CategorizedTool("soldevik_randomSamplingPoints_ribbon_LargeCallout", ToolCategory2.AnalysisTools, 16656);
			Type typeFromHandle75 = typeof(SoldeVik.TelroDor.Tools.SmartCatalog.TotalCatalog);
			obj[typeFromHandle75] = new CategorizedTool("soldevik_btn_totalCatalog", ToolCategory2.DataTools, 16717);
			Type typeFromHandle76 = typeof(SoldeVik.TelroDor.Tools.DispersePoints.DispersePointsTool);
			obj[typeFromHandle76] = new CategorizedTool("soldevik_disperse_ribbon_LargeCallout", ToolCategory2.GeometryTools, 16664);
			Type typeFromHandle77 = typeof(SoldeVik.TelroDor.Tools.GoTo.GoToGoogleEarthTool);
			obj[typeFromHandle77] = new CategorizedTool("soldevik_mapTitle_goTo_googleEarth", ToolCategory2.GoToTools, -1);
			Type typeFromHandle78 = typeof(SoldeVik.TelroDor.Tools.GoTo.GoToGoogleMapsTool);
			obj[typeFromHandle78] = new CategorizedTool("soldevik_mapTitle_goTo_googleMaps", ToolCategory2.GoToTools, -1);
			Type typeFromHandle79 = typeof(SoldeVik.TelroDor.Tools.GoTo.GoToOpenStreetMapTool);
			obj[typeFromHandle79] = new CategorizedTool("soldevik_mapTitle_goTo_openStreetMap", ToolCategory2.GoToTools, -1);
			Type typeFromHandle80 = typeof(SoldeVik.TelroDor.Tools.GoTo.GoToBingMapsTool);
			obj[typeFromHandle80] = new CategorizedTool("soldevik_mapTitle_goTo_bingMaps", ToolCategory2.GoToTools, -1);
			Type typeFromHandle81 = typeof(SoldeVik.TelroDor.Tools.GoTo.GoToArcGISEarthTool);
			obj[typeFromHandle81] = new CategorizedTool("soldevik_mapTitle_goTo_arcGisEarth", ToolCategory2.GoToTools, -1);
			Type typeFromHandle82 = typeof(SoldeVik.TelroDor.Tools.ToolsNavigator.ToolsNavigatorTool);
			obj[typeFromHandle82] = new CategorizedTool("soldevik_toolsNavigator_ribbon", ToolCategory2.SearchTools, 16697);
			Type typeFromHandle83 = typeof(SoldeVik.TelroDor.Tools.MapOverlay.ShowAreaTool);
			obj[typeFromHandle83] = new CategorizedTool("soldevik_showArea_ribbon_LargeCallout", ToolCategory2.MapTools, 16719, 10214);
			Type typeFromHandle84 = typeof(SoldeVik.TelroDor.Tools.MapOverlay.ShowLengthTool);
			obj[typeFromHandle84] = new CategorizedTool("soldevik_showLength_ribbon_LargeCallout", ToolCategory2.MapTools, 16720, 10215);
			Type typeFromHandle85 = typeof(SoldeVik.TelroDor.Tools.FindProjects.FindProjectsTool);
			obj[typeFromHandle85] = new CategorizedTool("soldevik_findProjects_ribbon_LargeCallout", ToolCategory2.SearchTools, 16653);
			Type typeFromHandle86 = typeof(SoldeVik.TelroDor.Tools.Settings.BehaviorSettings);
			// The four settings entries use SimpleTool, which has no Category, so GetToolByType
			// returns them for ISimpleTool or ITool but throws for ICategorizedTool. Three of them
			// pass the same number as help id and command id.
			obj[typeFromHandle86] = new SimpleTool("soldevik_btn_behaviorSettings", 10087, 10087);
			Type typeFromHandle87 = typeof(SoldeVik.TelroDor.Tools.Settings.LanguageSettings);
			obj[typeFromHandle87] = new SimpleTool("soldevik_btn_languageSettings", 10086, 10086);
			Type typeFromHandle88 = typeof(SoldeVik.TelroDor.Tools.Settings.UpdateNotificationSettings);
			obj[typeFromHandle88] = new SimpleTool("soldevik_btn_updateNotificationsSettings", 10085, 10085);
			Type typeFromHandle89 = typeof(SoldeVik.TelroDor.Tools.Settings.NotificationsSettings);
			obj[typeFromHandle89] = new SimpleTool("soldevik_btn_allNotificationsSettings", 16721, 10213);
			// ToDictionary copies the entries into a new Dictionary, so the field does not share
			// an instance with the local builder. It cannot meet a duplicate key here because its
			// source is already a dictionary.
			registrations = obj.ToDictionary((KeyValuePair<Type, ITool> x) => x.Key, (KeyValuePair<Type, ITool> x) => x.Value);
		}

		/// <summary>
		/// Holds the three values shared by both record kinds. Every field is readonly and set only
		/// by the constructor, so a record never changes after construction.
		/// </summary>
		internal abstract class ToolInfoBase : ITool
		{
			private readonly string name;

			private readonly int helpId;

			/// <summary>
			/// Backs two views of one value: the public CommandId and the explicit ITool.ToolbarId.
			/// </summary>
			private readonly int commandId;

			public string Name => name;

			public int HelpId => helpId;

			public int CommandId => commandId;

			/// <summary>
			/// As an explicit implementation, ToolbarId is reachable only through an ITool-typed
			/// reference, such as the result of GetToolByType&lt;ITool&gt;; a ToolInfoBase
			/// reference reads the same value as CommandId.
			/// </summary>
			int ITool.ToolbarId => commandId;

			/// <summary>
			/// Protected, so records come only from derived classes such as CategorizedTool and
			/// SimpleTool. Values are stored as given with no range check, so -1 or any other int
			/// passes through unchanged.
			/// </summary>
			protected ToolInfoBase(string name, int helpId, int commandId)
			{
				this.name = name;
				this.helpId = helpId;
				this.commandId = commandId;
			}
		}

		/// <summary>
		/// Record kind for every registry entry except the four settings types; it adds the
		/// ToolCategory2 group that ICategorizedTool requires.
		/// </summary>
		internal sealed class CategorizedTool : ToolInfoBase, ICategorizedTool, ITool
		{
			private readonly ToolCategory2 category;

			public ToolCategory2 Category => category;

			/// <summary>
			/// commandId is optional and becomes -1 when omitted. Unlike the base constructor,
			/// category sits between name and helpId.
			/// </summary>
			public CategorizedTool(string name, ToolCategory2 category, int helpId, int commandId = -1)
				: base(name, helpId, commandId)
			{
				this.category = category;
			}
		}

		/// <summary>
		/// Record kind with no category, used by the settings entries. ISimpleTool adds no members
		/// to ITool, so the two differ only in the type test GetToolByType makes when casting.
		/// </summary>
		internal sealed class SimpleTool : ToolInfoBase, ISimpleTool, ITool
		{
			/// <summary>
			/// Defaults match CategorizedTool, with an omitted commandId becoming -1; every
			/// SimpleTool call in the registry passes it explicitly.
			/// </summary>
			public SimpleTool(string name, int helpId, int commandId = -1)
				: base(name, helpId, commandId)
			{
			}
		}
	}
}
