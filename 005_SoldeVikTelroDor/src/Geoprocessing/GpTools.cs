/*
 * Adapts each tool to the BaseGpTool contract by returning that tool from the overridden Tool
 * property, so the base class drives every tool the same way. Each wrapper keeps its tool in a
 * static readonly field. The tool object is therefore built once, when the wrapper type
 * initializes, and every instance of that wrapper shares it. Any state a tool holds between runs
 * is seen by all instances of its wrapper.
 */
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.AddXYZ;
using SoldeVik.TelroDor.Tools.AttractFeatures;
using SoldeVik.TelroDor.Tools.BuildThiessenPolygons;
using SoldeVik.TelroDor.Tools.CalculateGeometry;
using SoldeVik.TelroDor.Tools.ConcaveHull;
using SoldeVik.TelroDor.Tools.CreateFishnet;
using SoldeVik.TelroDor.Tools.DivideOverlappingAreas;
using SoldeVik.TelroDor.Tools.EraseFeatures;
using SoldeVik.TelroDor.Tools.ExportToFile;
using SoldeVik.TelroDor.Tools.Identity;
using SoldeVik.TelroDor.Tools.PointsToPolygons;
using SoldeVik.TelroDor.Tools.PointsToPolylines;
using SoldeVik.TelroDor.Tools.PolygonsToPolylines;
using SoldeVik.TelroDor.Tools.PolylinesToPolygons;
using SoldeVik.TelroDor.Tools.SplitPolygons;
using SoldeVik.TelroDor.Tools.SplitPolylines;


namespace SoldeVik.TelroDor.Geoprocessing
{
    public sealed class CalculateGeometryGpTool : BaseGpTool
    {
        /// <summary>
        /// This pattern is repeated by every wrapper below. The static field means all
        /// CalculateGeometryGpTool instances run the same CalculateGeometryTool object.
        /// </summary>
        private static readonly CalculateGeometryTool _tool = new CalculateGeometryTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class AddXYZGpTool : BaseGpTool
    {
        private static readonly AddXYZTool _tool = new AddXYZTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class AttractFeaturesGpTool : BaseGpTool
    {
        private static readonly AttractFeaturesTool _tool = new AttractFeaturesTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class ConcaveHullGpTool : BaseGpTool
    {
        private static readonly ConcaveHullTool _tool = new ConcaveHullTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class CreateFishnetGpTool : BaseGpTool
    {
        private static readonly CreateFishnetTool _tool = new CreateFishnetTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class DivideOverlappingPolygonsGpTool : BaseGpTool
    {
        /// <summary>
        /// The wrapper name and the tool name differ: this wrapper runs
        /// SplitOverlappingPolygonsTool.
        /// </summary>
        private static readonly SplitOverlappingPolygonsTool _tool = new SplitOverlappingPolygonsTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class EraseFeaturesGpTool : BaseGpTool
    {
        private static readonly EraseFeaturesTool _tool = new EraseFeaturesTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class ImportFromKmlGpTool : BaseGpTool
    {
        /// <summary>
        /// Tools from namespaces that are not imported are named in full. Their field is typed as
        /// ToolBase, so only ToolBase members are reachable through it.
        /// </summary>
        private static readonly ToolBase _tool = new Tools.KML.ImportFromKmlTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class ExportToKmlGpTool : BaseGpTool
    {
        /// <summary>
        /// Shares the KML namespace with the import wrapper above but runs the export tool.
        /// </summary>
        private static readonly ToolBase _tool = new Tools.KML.Export2KmlTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class ExportToExcelMultipleGpTool : BaseGpTool
    {
        /// <summary>
        /// This is the multiple-table Excel export. The single-table variant follows.
        /// </summary>
        private static readonly ToolBase _tool = new Tools.TableToExcel.Table2ExcelMultipleTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class ExportToExcelGpTool : BaseGpTool
    {
        private static readonly ToolBase _tool = new Tools.TableToExcel.Table2ExcelTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class ExportToFileGpTool : BaseGpTool
    {
        /// <summary>
        /// The field is typed as the concrete tool, unlike the ToolBase-typed fields around it.
        /// </summary>
        private static readonly Export2FileTool _tool = new Export2FileTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class FeaturesToPointsGpTool : BaseGpTool
    {
        /// <summary>
        /// This is the first of three wrappers over the FeaturesToPoints tools. The next two run
        /// the equal-point-number and equal-point-interval variants.
        /// </summary>
        private static readonly ToolBase _tool = new Tools.FeaturesToPoints.FeaturesToPointsTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class FeaturesToPointsGp_EqPointsNumberTool : BaseGpTool
    {
        /// <summary>
        /// The class name places "Gp" before the variant suffix, unlike its sibling below.
        /// </summary>
        private static readonly ToolBase _tool = new Tools.FeaturesToPoints.FeaturesToPointsTool_EqPointsNumber();
        protected override ToolBase Tool => _tool;
    }

    public sealed class FeaturesToPoints_EqPointsIntervalGpTool : BaseGpTool
    {
        private static readonly ToolBase _tool = new Tools.FeaturesToPoints.FeaturesToPointsTool_EqPointsInterval();
        protected override ToolBase Tool => _tool;
    }

    public sealed class IdentityGpTool : BaseGpTool
    {
        private static readonly IdentityTool _tool = new IdentityTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class PolygonsFromPointsGpTool : BaseGpTool
    {
        /// <summary>
        /// PolygonsFromPoints runs Points2PolygonsTool.
        /// </summary>
        private static readonly Points2PolygonsTool _tool = new Points2PolygonsTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class PolygonsToPolylinesGpTool : BaseGpTool
    {
        private static readonly PolygonsToPolylinesTool _tool = new PolygonsToPolylinesTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class PolylinesFromPointsGpTool : BaseGpTool
    {
        /// <summary>
        /// PolylinesFromPoints runs Points2PolylinesTool.
        /// </summary>
        private static readonly Points2PolylinesTool _tool = new Points2PolylinesTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class PolylinesToPolygonsGpTool : BaseGpTool
    {
        /// <summary>
        /// Runs Polylines2PolygonsTool, the reverse direction of PolygonsToPolylinesGpTool above.
        /// </summary>
        private static readonly Polylines2PolygonsTool _tool = new Polylines2PolygonsTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class SplitPolygonsGpTool : BaseGpTool
    {
        private static readonly SplitPolygonsTool _tool = new SplitPolygonsTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class SplitPolylinesGpTool : BaseGpTool
    {
        private static readonly SplitPolylinesTool _tool = new SplitPolylinesTool();
        protected override ToolBase Tool => _tool;
    }

    public sealed class BuildThiessenPolygonGpTool : BaseGpTool
    {
        /// <summary>
        /// The wrapper name is singular, but it runs BuildThiessenPolygonsTool.
        /// </summary>
        private static readonly BuildThiessenPolygonsTool _tool = new BuildThiessenPolygonsTool();
        protected override ToolBase Tool => _tool;
    }
}
