/*
 * Builds a direction-arrow symbol for line and polygon features from the configurable size,
 * interval and color properties. ConstructSymbol starts from a polygon or line symbol and replaces
 * all of its layers with one triangle-marker layer repeated along the geometry.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System.Drawing;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.ShowDirections
{
   [Customizable(
      CustomizableAttribute.CustomizationGroup.Components,
      IsHidden = false)]
   internal sealed class ShowDirectionsTool : CategorizedComponent
   {
      public CIMSymbol ConstructSymbol(esriGeometryType geometryType)
      {
         var arrowColor = ColorFactory.Instance.CreateColor(ArrowColor);
         CIMMultiLayerSymbol polylineSymbol;
         // Polygons get a polygon symbol; every other geometry type falls back to a line symbol.
         switch (geometryType)
         {
            case esriGeometryType.esriGeometryPolygon:
               polylineSymbol = SymbolFactory.Instance.ConstructPolygonSymbol();
               break;
            default:
               polylineSymbol = SymbolFactory.Instance.ConstructLineSymbol();
               break;
         }

         // Triangle marker turned to point along the line.
         var arrow = SymbolFactory.Instance.ConstructMarker(
            arrowColor, ArrowSymbolSize, ArcGIS.Desktop.Mapping.SimpleMarkerStyle.Triangle);
         arrow.Rotation = -90.0;

         // Repeat this marker along the line at the configured interval.
         var markerPlacement = new CIMMarkerPlacementAlongLineSameSize
         {
            AngleToLine = true,
            Offset = 0.0,
            PlacementTemplate = new[] { Interval }
         };
         arrow.MarkerPlacement = markerPlacement;

         // Construct the CIM symbol
         polylineSymbol.SymbolLayers = new CIMSymbolLayer[] { arrow };

         return polylineSymbol;
      }

      /// <summary>
      /// Min keeps the size, like the interval below, strictly positive.
      /// </summary>
      [CustomizableProperty(4.0, Min = 0.001)]
      public double ArrowSymbolSize { get; set; }

      [CustomizableProperty(20.0, Min = 0.001)]
      public double Interval { get; set; }

      [CustomizableProperty("#FFFA0000")]
      public Color ArrowColor { get; set; }
   }
}
