using System.Collections.Generic;
using System.Reflection;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The customizers of the customizable tools built in an assembly.
/// </summary>
internal static class SingletonHolder32011
{
    public static IEnumerable<ToolCustomizer> GetCustomizers(Assembly assembly) => ToolCustomizer.GetAll(assembly);
}
