/*
 * Binds FillHolesTool to the generic ToolItem wrapper, adding no members.
 */
using SoldeVik.TelroDor.Tools.FillHoles;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.FillHoles;

public class FillHolesItem : ToolItem<FillHolesTool>
{
}
