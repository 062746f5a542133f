using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Identity;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.Identity
{
    /// <summary>
    /// Ties IdentityTool to the generic ToolItem base, declaring no members of its own.
    /// </summary>
    public class IdentityItem : ToolItem<IdentityTool>
    {
    }
}
