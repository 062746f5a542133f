/*
 * Event payload carrying the map view whose overlays were all removed; it holds only that
 * reference, set at construction.
 */
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.Overlay
{
    internal sealed class AllOverlaysRemovedEventArgs
    {
        public AllOverlaysRemovedEventArgs(MapView mapView)
        {
            MapView = mapView;
        }

        /// <summary>
        /// MapView who's overlays where cleared
        /// </summary>
        public MapView MapView { get; }
    }
}
