/*
 * Map overlay tool that accepts point, multipoint, polyline and polygon layers and exposes two
 * marker configurations. NodeOverlaySymbol reads both through this tool's singleton instance. The
 * simple marker draws points and ordinary vertices. The special marker draws the start and end of
 * lines and outlines.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using Color = System.Drawing.Color;

namespace SoldeVik.TelroDor.Tools.MapOverlay;

[Customizable(CustomizableAttribute.CustomizationGroup.Components)]
internal sealed class ShowNodesTool : FeatureLayerToolBase
{
    public ShowNodesTool()
   {
        overlay = InstanceHolder1702.Create();
   }

   /// <summary>
   /// All four shape types that NodeOverlaySymbol can symbolize are accepted; any other shape type
   /// is rejected.
   /// </summary>
   protected override bool IsAcceptable(FeatureLayer layer)
   {
      return layer.ShapeType switch
      {
          esriGeometryType.esriGeometryMultipoint => true,
          esriGeometryType.esriGeometryPolyline   => true,
          esriGeometryType.esriGeometryPoint      => true,
          esriGeometryType.esriGeometryPolygon    => true,
          _                                       => false
      };
   }

   [CustomizableProperty(null)]
   public SimpleMarkerSymbolConfig? SimpleMarkerSymbol { get; set; }


   [CustomizableProperty(null)]
   public SpecialMarkerSymbolConfig? SpecialMarkerSymbol { get; set; }

   public sealed class SimpleMarkerSymbolConfig
   {
      [CustomizableProperty(typeof(SimpleMarkerStyle), 0,
                            DontSortValues = true)]
      public SimpleMarkerStyle Style { get; set; }


      /// <summary>
      /// The default size is 4, with a configured minimum of 0.001.
      /// </summary>
      [CustomizableProperty(4d, Min = 0.001)]
      public double Size { get; set; }


      [CustomizableProperty("#009696")]
      public Color Color { get; set; }
   }

   public sealed class SpecialMarkerSymbolConfig
   {
      [CustomizableProperty(typeof(SimpleMarkerStyle), 0,
                            DontSortValues = true)]
      public SimpleMarkerStyle Style { get; set; }


      /// <summary>
      /// The default size is 5, one larger than the simple marker's default, so end markers stand
      /// out over vertex markers.
      /// </summary>
      [CustomizableProperty(5d, Min = 0.001)]
      public double Size { get; set; }


      [CustomizableProperty("#C80000")]
      public Color Color { get; set; }
   }
}
