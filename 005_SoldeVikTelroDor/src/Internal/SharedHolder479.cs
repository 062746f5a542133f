using System.Collections.Generic;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The items of a geometry information list.
/// </summary>
internal static class SharedHolder479
{
    public static List<IInfoItem> ddjn(AttributeListViewModel list) => list.Attributes;
}
