/*
 * Adds a target feature source and an on/off flag to the selection parameters it extends.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SourceOptions : SelectionParameters
    {
        public FeatureSource Target { get; set; }

        public bool IsActive { get; set; }
    }
}
