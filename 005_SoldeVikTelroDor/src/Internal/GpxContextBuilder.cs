using System.Xml.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Makes the context of a GPX feature type's features from the first element read.
/// </summary>
internal static class GpxContextBuilder
{
    public static GpxContext FromElement(XElement element, GpxFeatureType featureType) => GpxXmlHelpers.ParseFeature(element, featureType);
}
