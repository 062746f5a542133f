/*
 * Binds SplitLayerByAttributesTool to the generic ToolItem base, which supplies all behaviour,
 * because the constructor is empty.
 */
using SoldeVik.TelroDor.Tools.SplitLayerByAttributes;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes
{
    public class SplitLayerByAttributesItem : ToolItem<SplitLayerByAttributesTool>
    {
        public SplitLayerByAttributesItem()
        {
        }
    }
}
