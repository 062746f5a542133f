/*
 * Holds the point settings that CreatePointFeatureTool copies onto its cursor, where Count becomes
 * PointCount and Size becomes Spacing.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PointCreationOptions : SourceProperties
    {
        public PointCategory PointType { get; set; }
        public PointDirection Direction { get; set; }
        public int Count { get; set; }
        public double Size { get; set; }
    }
}
