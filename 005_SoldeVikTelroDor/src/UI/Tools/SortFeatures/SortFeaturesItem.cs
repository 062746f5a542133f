/*
 * Binds SortFeaturesTool to the generic ToolItem base, which supplies all behaviour, because the
 * constructor is empty.
 */
using SoldeVik.TelroDor.Tools.SortFeatures;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.SortFeatures
{
    public class SortFeaturesItem : ToolItem<SortFeaturesTool>
    {
        public SortFeaturesItem()
        {
        }
    }
}
