/*
 * Exposes EraseFeaturesTool as a UI item through the generic ToolItem base, adding no members.
 */
using SoldeVik.TelroDor.Tools.EraseFeatures;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.EraseFeatures {
    public class EraseFeaturesItem : ToolItem<EraseFeaturesTool> {
    }
}
