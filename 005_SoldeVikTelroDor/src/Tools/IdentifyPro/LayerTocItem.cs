/*
 * Narrows the base entry to layers and adds no behaviour of its own.
 */
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    /// <summary>
    /// A layer in the TOC.
    /// </summary>
    public abstract class LayerTocItem : MapMemberTocItem
    {
        internal LayerTocItem(Layer layer) : base(layer)
        {
        }
    }
}
