/*
 * Tool for polygon feature layers whose behaviour is set through customizable properties. It
 * accepts only polygon layers, passes the selected layers to a shared validator along with the
 * configured display units and spatial reference settings, and resolves a spatial reference for a
 * map view. Both Validate and GetSpatialReference read Units, so it must be set before either is
 * called.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using SoldeVik.TelroDor.Common.Enums;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Tools.MapOverlay
{
    [SoldeVik.TelroDor.Core.Customization_old.Customizable(SoldeVik.TelroDor.Core.Customization_old.CustomizableAttribute.CustomizationGroup.Components)]
    internal sealed class ShowAreaTool : FeatureLayerToolBase
    {
        public ShowAreaTool()
        {
            overlay = ServiceProviderHelper.Get();
        }

        public ArcGIS.Core.Geometry.SpatialReference GetSpatialReference(MapView mapView)
        {
            //Get Spatial Ref
            switch (Units.SpatialReferenceSource)
            {
                // Layer, and any enum value not listed, fall through here and yield null, so no
                // map-level reference is returned in those cases.
                default:
                case SpatialReferenceSource.Layer:
                    return null;
                case SpatialReferenceSource.ActiveMap:
                    var activeMap = mapView;
                    // A null map view gives null rather than throwing; otherwise the map's own
                    // spatial reference is used.
                    return activeMap != null ? activeMap.Map.SpatialReference : null;
                case SpatialReferenceSource.Custom:
                    var custom = Units.SpatialReference;
                    // The configured reference is converted with GetOrigin; an unset custom
                    // reference gives null.
                    return custom != null ? custom.GetOrigin() : null;
            }
        }

        protected override bool IsAcceptable(FeatureLayer layer)
        {
            // Only polygon layers pass; every other shape type is rejected before validation.
            return layer.ShapeType == esriGeometryType.esriGeometryPolygon;
        }
        protected override Task<(string, IEnumerable<FeatureLayer>)> Validate(IEnumerable<FeatureLayer> layers)
        {
            //Get display area to validate
            var source = Units.DisplayUnits == DisplayAreaUnits.Source;

            //Get spatial reference to validate 
            SpatialReferenceSource sourceCS = Units.SpatialReferenceSource;
            var sR = Units.SpatialReference;

            // The validator returns a message together with the layers it accepts.
            return LayerValidator.ValidateLayersAsync(layers, source, sourceCS, sR);
        }

        #region Properties
        [SoldeVik.TelroDor.Core.Customization_old.CustomizableProperty(true)]
        public bool ShowForParts { get; set; }

        [SoldeVik.TelroDor.Core.Customization_old.CustomizableProperty(null)]
        public UnitsConfig Units { get; set; }

        [SoldeVik.TelroDor.Core.Customization_old.CustomizableProperty(null)]
        public ViewConfig View { get; set; }

        public sealed class UnitsConfig
        {
            [SoldeVik.TelroDor.Core.Customization_old.CustomizableProperty(typeof(DisplayAreaUnits), 0, DontSortValues = true)]
            public DisplayAreaUnits DisplayUnits { get; set; }

            [SoldeVik.TelroDor.Core.Customization_old.CustomizableProperty(typeof(SpatialReferenceSource), 1, DontSortValues = true)]
            public SpatialReferenceSource SpatialReferenceSource { get; set; }

            [SoldeVik.TelroDor.Core.Customization_old.CustomizableProperty(null, SpecialCustomizableProperty = XtSpecialCustomizablePropertyType.None)]
            public SoldeVik.TelroDor.Objects.Geometry.ISpatialReference SpatialReference { get; set; }
        }
        #endregion
    }
}
