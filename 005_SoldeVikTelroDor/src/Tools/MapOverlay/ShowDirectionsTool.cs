/*
 * Configures a map tool that only accepts polyline and polygon feature layers and exposes
 * customizable settings for arrow size, spacing interval and arrow colour. The constructor fills
 * the inherited overlay from InstanceHolder1312.
 */
using System.Drawing;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Tools.MapOverlay
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    internal sealed class ShowDirectionsTool : FeatureLayerToolBase
    {
        public ShowDirectionsTool()
        {
            overlay = InstanceHolder1312.GetInstance();
        }

        protected override bool IsAcceptable(ArcGIS.Desktop.Mapping.FeatureLayer layer)
        {
            esriGeometryType shapeType = layer.ShapeType;
            // Every other shape type, such as points, is rejected.
            return shapeType == esriGeometryType.esriGeometryPolyline || shapeType == esriGeometryType.esriGeometryPolygon;
        }

        [CustomizableProperty(4.0, Min = 0.001d)]
        public double ArrowSymbolSize
        {
            get;
            set;
        }

        /// <summary>
        /// Min 0.001 keeps both numeric settings strictly positive.
        /// </summary>
        [CustomizableProperty(20.0, Min = 0.001d)]
        public double Interval
        {
            get;
            set;
        }

        /// <summary>
        /// The default is opaque red, given as ARGB hex.
        /// </summary>
        [CustomizableProperty("#FFFA0000")]
        public Color ArrowColor
        {
            get;
            set;
        }
    }
}
