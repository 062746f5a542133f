/*
 * Declares the contracts for tool metadata records: each ITool exposes a name string, a help id
 * and a toolbar id, ISimpleTool adds nothing, and ICategorizedTool adds a ToolCategory2 group, all
 * implemented by ToolRegistry's record classes.
 */
namespace SoldeVik.TelroDor.Internal;

internal static partial class ToolCatalog
{
	public enum ToolCategory
	{
		DataManagement,
		FeatureConversions,
		OverlayOperations,
		SurfaceTools,
		TableOperations,
		KmlTools
	}

	public enum ToolCategory2
	{
		AnalysisTools,
		ConversionTools,
		DataTools,
		FeatureTools,
		GeometryTools,
		GoToTools,
		ImportExportTools,
		LayerTools,
		MapTools,
		MetadataTools,
		OverlayTools,
		SearchTools,
		TableTools,
		RasterTools
	}

	public interface ITool
	{
		string Name { get; }

		int HelpId { get; }

		int ToolbarId { get; }
	}

	public interface ISimpleTool : ITool
	{
	}

	public interface ICategorizedTool : ITool
	{
		ToolCategory2 Category { get; }
	}
}
