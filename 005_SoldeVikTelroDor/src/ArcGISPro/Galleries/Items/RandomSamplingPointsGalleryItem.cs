/*
 * Gallery entry built from RandomSamplingPointsItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.RandomSamplingPoints;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class RandomSamplingPointsGalleryItem : BaseGalleryItem<RandomSamplingPointsItem>
{
    public RandomSamplingPointsGalleryItem() { }
}
