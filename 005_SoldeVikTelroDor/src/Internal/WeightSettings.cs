/*
 * Extends the selection parameters with a numeric weight and the name of its field.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class WeightSettings : SelectionParameters
    {
        public string WeightFieldName { get; set; }
        public double Weight { get; set; }
    }
}
