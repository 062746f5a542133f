using SoldeVik.TelroDor.Tools.AttractFeatures;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.AttractFeatures
{
    public class AttractFeaturesItem : ToolItem<AttractFeaturesTool>
    {
    }
}
