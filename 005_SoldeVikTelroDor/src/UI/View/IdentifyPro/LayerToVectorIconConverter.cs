/*
 * Multi-binding converter that picks a table-of-contents icon. The first bound value supplies the
 * element used for resource lookup. The second is the item whose runtime type, and for some types
 * its geometry type, selects a resource key. Conversion is one-way only.
 */
#nullable disable
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.UI.View.IdentifyPro;

public sealed class LayerToVectorIconConverter : IMultiValueConverter
{
  public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
  {
    // Expects at least two values; when either one is null or of the wrong type, Binding.DoNothing
    // leaves the target unchanged.
    FrameworkElement frameworkElement = values[0] as FrameworkElement;
    if (frameworkElement == null)
      return Binding.DoNothing;
    if (!(values[1] is IFeatureItem layer))
      return Binding.DoNothing;
    string resourceKey = "LayerIconKey";
    // The checks run in order, so an item matching several types takes the first match, and an
    // item matching none keeps LayerIconKey.
    if (layer is IItemSource)
      resourceKey = "AnnotationLayerIconKey";
    else if (layer is TocLayerItem layerItem)
      resourceKey = GetResourceKey(layerItem.GeometryType);
    else if (layer is TocAnnotationGroup || layer is SealedFeatureClassItem)
      resourceKey = "GroupLayerIconKey";
    else if (layer is TocRasterItem || layer is SecondFeatureClassItem)
      resourceKey = "RasterLayerIconKey";
    else if (layer is TocMultipatchItem || layer is TableItem)
      resourceKey = "TableLayerIconKey";
    else if (layer is FeatureClassItem featureClassItem)
      resourceKey = GetResourceKey(featureClassItem.GeometryType);
    if (resourceKey != null)
      return (object) SystemHelper.FindResource(frameworkElement, resourceKey);
    return Binding.DoNothing;
  }

  /// <summary>
  /// Maps a geometry type to its icon key: a TocLayerItem with Polygon geometry yields
  /// FeatureLayerPolygonsIconKey, and any unlisted geometry type falls back to FeatureLayerIconKey.
  /// </summary>
  private static string GetResourceKey(GeometryType geometryType)
  {
    string resourceKey;
    switch (geometryType)
    {
      case GeometryType.Point:
        resourceKey = "FeatureLayerPointsIconKey";
        break;
      case GeometryType.Multipoint:
        resourceKey = "FeatureLayerMultipointsIconKey";
        break;
      case GeometryType.Polyline:
        resourceKey = "FeatureLayerPolylinesIconKey";
        break;
      case GeometryType.Polygon:
        resourceKey = "FeatureLayerPolygonsIconKey";
        break;
      case GeometryType.MultiPatch:
        resourceKey = "FeatureLayerMultiPatchIconKey";
        break;
      default:
        resourceKey = "FeatureLayerIconKey";
        break;
    }
    return resourceKey;
  }

  public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
  {
    throw new NotSupportedException();
  }
}
