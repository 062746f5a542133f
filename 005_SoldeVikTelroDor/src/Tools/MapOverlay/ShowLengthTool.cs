/*
 * Map overlay tool limited to polygon and polyline layers, with its settings exposed as
 * customizable properties. UnitsConfig feeds both Validate, which forwards to LayerValidator, and
 * GetSpatialReference, which picks a reference for the chosen source. Separate split options are
 * offered for polygons and for polylines.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Common.Enums;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Utilities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Tools.MapOverlay;

[Customizable(CustomizableAttribute.CustomizationGroup.Components)]
internal sealed class ShowLengthTool : FeatureLayerToolBase
{
    public ShowLengthTool()
    {
        overlay = InstanceHolder1532.Create();
    }

    /// <summary>
    /// Custom gives the configured reference's origin, and ActiveMap gives the map's reference.
    /// Layer and any other value give null. Units must be set before this is called.
    /// </summary>
    public SpatialReference? GetSpatialReference(MapView? mapView)
    {
      return Units.SpatialReferenceSource switch
      {
         SpatialReferenceSource.Custom  => Units.SpatialReference is { } sr ? sr.GetOrigin() : null,
         SpatialReferenceSource.ActiveMap => mapView is not null ? mapView.Map.SpatialReference : null,
         SpatialReferenceSource.Layer   => null,
         _                              => null
      };
   }


    protected override bool IsAcceptable(FeatureLayer layer)
    {
        return layer.ShapeType switch
        {
            esriGeometryType.esriGeometryPolygon => true,
            esriGeometryType.esriGeometryPolyline => true,
            _ => false,
        };
    }


    protected override Task<(string Message, IEnumerable<FeatureLayer> layers)> Validate(IEnumerable<FeatureLayer> layers)
    {
        // The display-units check becomes LayerValidator's skip flag. With Source units, the
        // ActiveMap and Layer checks are skipped, while a Custom reference is still validated.
        var requireSameSR = Units.DisplayUnits == DisplayLengthUnits.Source;
        var spatialReferenceSource = Units.SpatialReferenceSource;
        var spatialReference = Units.SpatialReference;
        return LayerValidator.ValidateLayersAsync(layers, requireSameSR, spatialReferenceSource, spatialReference);
    }


    /// <summary>
    /// This setting is ordered second. DontSortValues keeps the choices in the order
    /// GetSplitPolygonTypes lists them.
    /// </summary>
    [CustomizableProperty(typeof(SplitGeometry), 1,
                          DontSortValues    = true,
                          ValuesGetterName  = nameof(GetSplitPolygonTypes))]
    public SplitGeometry SplitPolygons { get; set; }


   static object[] GetSplitPolygonTypes()
   {
      return [
         SplitGeometry.SPLIT_INTO_COMPONENTS,
         SplitGeometry.DONT_SPLIT
      ];
   }

    /// <summary>
    /// This setting is ordered first. Polylines offer splitting into parts, where polygons offer
    /// splitting into components.
    /// </summary>
    [CustomizableProperty(typeof(SplitGeometry), 0,
                          DontSortValues    = true,
                          ValuesGetterName  = nameof(GetSplitPolylineTypes))]
    public SplitGeometry SplitPolylines { get; set; }


   static object[] GetSplitPolylineTypes()
   {
      return [
         SplitGeometry.SPLIT_INTO_PARTS,
         SplitGeometry.DONT_SPLIT,
      ];
   }

    [CustomizableProperty(null)]
    public UnitsConfig? Units { get; set; }


    [CustomizableProperty(null)]
    public ViewConfig? View { get; set; }
    public sealed class UnitsConfig
    {
        [CustomizableProperty(typeof(DisplayLengthUnits), 0,
                              DontSortValues = true)]
        public DisplayLengthUnits DisplayUnits { get; set; }


        [CustomizableProperty(typeof(SpatialReferenceSource), 1,
                              DontSortValues    = true)]
        public SpatialReferenceSource SpatialReferenceSource { get; set; }


        [CustomizableProperty(null, SpecialCustomizableProperty = XtSpecialCustomizablePropertyType.None)]
        public ISpatialReference? SpatialReference { get; set; }
    }
}
