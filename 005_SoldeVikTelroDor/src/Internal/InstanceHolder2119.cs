using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.FillHoles;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2119
{
    public static IdField GetIdField(FillHolesTool tool) => tool.IdField;
}
