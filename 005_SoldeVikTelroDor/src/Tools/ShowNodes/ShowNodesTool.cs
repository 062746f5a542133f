/*
 * Builds a symbol that marks the vertices of a geometry from two nested marker configurations.
 * Points and multipoints get a plain point symbol built from the simple config. Lines and polygons
 * get a two-layer symbol: simple markers on every vertex, plus larger special markers at the start
 * and end positions. ConstructSymbol reads both config objects, so both must be set before it is
 * called.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System.Drawing;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.ShowNodes
{
   [Customizable(
      CustomizableAttribute.CustomizationGroup.Components,
      IsHidden = false)]
   internal sealed class ShowNodesTool : CategorizedComponent
   {
      public CIMSymbol ConstructSymbol(esriGeometryType geometryType)
      {
         var color = ColorFactory.Instance.CreateColor(SimpleMarkerSymbol.Color);
         // Point geometries have no vertices to pick out, so only the simple marker settings apply
         // there.
         switch (geometryType)
         {
            case esriGeometryType.esriGeometryMultipoint:
            case esriGeometryType.esriGeometryPoint:
               return SymbolFactory.Instance.ConstructPointSymbol(color, SimpleMarkerSymbol.Size, SimpleMarkerSymbol.Style);
            default:
            {
               // The vertex layer keeps markers upright (no angle to the line).
               var vertexPlacement = new CIMMarkerPlacementOnVertices();
               vertexPlacement.AngleToLine = false;
               // For polygons the ring's end points are not marked by this layer, leaving them to
               // the end-point layer added below.
               if (geometryType == esriGeometryType.esriGeometryPolygon)
                  vertexPlacement.PlaceOnEndPoints = false;
               var vertexMarker = SymbolFactory.Instance.ConstructMarker(color, SimpleMarkerSymbol.Size, SimpleMarkerSymbol.Style);
               vertexMarker.MarkerPlacement = vertexPlacement;

               var specialColor = ColorFactory.Instance.CreateColor(SpecialMarkerSymbol.Color);
               var endPointMarker = SymbolFactory.Instance.ConstructMarker(specialColor, SpecialMarkerSymbol.Size, SpecialMarkerSymbol.Style);
               // Ratio positions 0.0 and 1.0 put one special marker at the start of the geometry
               // and one at its end, with no begin or end offset.
               endPointMarker.MarkerPlacement = new CIMMarkerPlacementAtRatioPositions
               {
                  BeginPosition = 0.0,
                  EndPosition = 0.0,
                  PositionArray = new[] { 0.0, 1.0 },
                  AngleToLine = false
               };

               CIMMultiLayerSymbol symbol;
               // Only polylines get a line symbol; polygons and any other non-point type get a
               // polygon symbol.
               if (geometryType == esriGeometryType.esriGeometryPolyline)
                  symbol = SymbolFactory.Instance.ConstructLineSymbol();
               else
                  symbol = SymbolFactory.Instance.ConstructPolygonSymbol();
               // The end-point layer comes first because the first CIM layer is drawn on top, so
               // it covers the vertex marker at the same place.
               symbol.SymbolLayers = new CIMSymbolLayer[] { endPointMarker, vertexMarker };
               return symbol;
            }
         }
      }

      /// <summary>
      /// A null default means no value is created here; ConstructSymbol dereferences this property.
      /// </summary>
      [CustomizableProperty(null)]
      public SimpleMarkerSymbolConfig SimpleMarkerSymbol { get; set; }

      [CustomizableProperty(null)]
      public SpecialMarkerSymbolConfig SpecialMarkerSymbol { get; set; }

      /// <summary>
      /// Style, size and color for markers on ordinary vertices, and for point geometries.
      /// </summary>
      public sealed class SimpleMarkerSymbolConfig
      {
         private ArcGIS.Desktop.Mapping.SimpleMarkerStyle _style;
         private double _size;
         private Color _color;

         [CustomizableProperty(typeof(ArcGIS.Desktop.Mapping.SimpleMarkerStyle), (int) ArcGIS.Desktop.Mapping.SimpleMarkerStyle.Circle)]
         public ArcGIS.Desktop.Mapping.SimpleMarkerStyle Style
         {
            get => _style;
            set => _style = value;
         }

         [CustomizableProperty(4.0, Min = 0.001)]
         public double Size
         {
            get => _size;
            set => _size = value;
         }

         [CustomizableProperty("#009696")]
         public Color Color
         {
            get => _color;
            set => _color = value;
         }
      }

      /// <summary>
      /// Style, size and color for the start and end markers; the default size of 5.0 is larger
      /// than the vertex default of 4.0, so end points stand out.
      /// </summary>
      public sealed class SpecialMarkerSymbolConfig
      {
         private ArcGIS.Desktop.Mapping.SimpleMarkerStyle _style;
         private double _size;
         private Color _color;

         [CustomizableProperty(typeof(ArcGIS.Desktop.Mapping.SimpleMarkerStyle), (int) ArcGIS.Desktop.Mapping.SimpleMarkerStyle.Circle)]
         public ArcGIS.Desktop.Mapping.SimpleMarkerStyle Style
         {
            get => _style;
            set => _style = value;
         }

         [CustomizableProperty(5.0, Min = 0.001)]
         public double Size
         {
            get => _size;
            set => _size = value;
         }

         [CustomizableProperty("#C80000")]
         public Color Color
         {
            get => _color;
            set => _color = value;
         }
      }
   }
}
