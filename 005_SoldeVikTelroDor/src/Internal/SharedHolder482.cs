using System.Collections.Generic;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The view model of a geometry information item: a list's, an envelope's or a plain one (as the geometry tab makes them).
/// </summary>
internal static class SharedHolder482
{
    public static GeometryAttributeViewModel Create2(IInfoItem item) => item.Value switch
    {
        List<IInfoItem> => new AttributeListViewModel(item),
        EnvelopeCoordinates => new EnvelopeAttributeViewModel(item),
        _ => new GeometryAttributeViewModel(item)
    };
}
