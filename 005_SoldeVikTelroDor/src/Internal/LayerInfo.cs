/*
 * Pairs a layer name with one attribute descriptor and holds data only.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal class LayerInfo
    {
        public string Name { get; set; }
        public AttributeDescriptor Field { get; set; }
    }
}
