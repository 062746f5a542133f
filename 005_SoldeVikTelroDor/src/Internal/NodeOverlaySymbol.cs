/*
 * Builds and holds the symbol used to draw feature nodes as map overlays, taken from the marker
 * settings on the ShowNodesTool singleton. AttachLayer must run first: it picks a symbol from the
 * layer's shape type and stores it in _symbolReference. CreateOverlayAsync and Update then draw or
 * redraw geometry with that same stored symbol.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.MapOverlay;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal;

internal sealed class NodeOverlaySymbol : IMapOverlay
{
   private CIMSymbolReference? _symbolReference;

   public string Key => _key;

   public void AttachLayer(FeatureLayer layer)
   {
      var tool = XtSingleton<ShowNodesTool>.Instance;
      var shapeType = layer.ShapeType;
      // Both marker configurations on the tool must be set before a layer is attached.
      var simpleMarker = tool.SimpleMarkerSymbol!;
      var simpleColor = ColorFactory.Instance.CreateColor(simpleMarker.Color);

      // Point and multipoint layers have no line ends, so they get a single point symbol built
      // from the simple marker settings.
      if (shapeType == esriGeometryType.esriGeometryMultipoint || shapeType == esriGeometryType.esriGeometryPoint)
      {
         _symbolReference = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPointSymbol(simpleColor, simpleMarker.Size, simpleMarker.Style).MakeSymbolReference();
         return;
      }

      var vertexPlacement = new CIMMarkerPlacementOnVertices();
      vertexPlacement.AngleToLine = false;
      // Vertex markers on polygon outlines leave out the end points; polyline vertex placement
      // keeps them.
      if (shapeType == esriGeometryType.esriGeometryPolygon)
         vertexPlacement.PlaceOnEndPoints = false;

      var vertexMarker = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructMarker(simpleColor, simpleMarker.Size, simpleMarker.Style);
      vertexMarker.MarkerPlacement = vertexPlacement;

      var specialMarker = tool.SpecialMarkerSymbol!;
      var specialColor = ColorFactory.Instance.CreateColor(specialMarker.Color);
      var endMarker = ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructMarker(specialColor, specialMarker.Size, specialMarker.Style);

      // Ratio positions 0 and 1 place the special marker at the start and end of each line or
      // outline.
      var endPlacement = new CIMMarkerPlacementAtRatioPositions();
      endPlacement.BeginPosition = 0d;
      endPlacement.EndPosition = 0d;
      endPlacement.PositionArray = new double[] { 0d, 1d };
      endPlacement.AngleToLine = false;
      endMarker.MarkerPlacement = endPlacement;

      CIMMultiLayerSymbol symbol = shapeType == esriGeometryType.esriGeometryPolyline
         ? ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructLineSymbol()
         : ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPolygonSymbol();
      // The end marker comes first in the layer array, so it draws above the vertex marker
      // wherever both fall on the same point.
      symbol.SymbolLayers = new CIMSymbolLayer[] { endMarker, vertexMarker };
      _symbolReference = symbol.MakeSymbolReference();
   }


   public Task<IDisposable> CreateOverlayAsync(MapView mapView, Geometry? geometry)
   {
      return mapView.AddOverlayAsync(geometry, _symbolReference, -1d);
   }


   public void Update(MapView? mapView, IDisposable? disposable, Geometry? geometry)
   {
      mapView!.UpdateOverlay(disposable, geometry, _symbolReference);
   }
   private readonly string _key = StringResourceDecoder.Decrypt("", 61254);
}
