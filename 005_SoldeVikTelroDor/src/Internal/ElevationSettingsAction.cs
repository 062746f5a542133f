/*
 * Carries the elevation settings of a feature layer's CIM definition between the layer and a
 * string-keyed dictionary: elevation surface, vertical exaggeration, vertical unit, and the
 * feature elevation expression with its info. ReadValues copies the current definition into the
 * working fields and a store. ApplyValues reloads those fields from a dictionary, and IsSupported
 * writes them onto the layer. Detach captures a separate set of original values, which
 * RestorePreviousState writes back the same way. Complex CIM parts are kept as JSON and the unit
 * as WKT, so the fields hold plain strings and a nullable double; ClearState resets both sets.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ElevationSettingsAction : MapPropertyBase
    {
        public const string ElevationKey = "ELEVATION";

        protected const string CimElevationJsonKey = "CIM_ELEVATION_JSON";

        protected const string VerticalExaggerationKey = "VERTICAL_EXAGGERATION";

        protected const string VerticalUnitWktKey = "VERTICAL_UNIT_WKT";

        protected const string ElevationExpressionKey = "ELEVATION_EXPRESSION";

        protected const string ElevationExpressionInfoJsonKey = "ELEVATION_EXPRESSION_INFO_JSON";

        /// <summary>
        /// Working serialized surface; null or empty means the layer gets no elevation surface when
        /// the fields are written.
        /// </summary>
        private string elevationSurfaceJson;

        /// <summary>
        /// Each original field pairs with a working field and is filled only by Detach, so
        /// RestorePreviousState can write those earlier values back.
        /// </summary>
        private string originalElevationSurfaceJson;

        /// <summary>
        /// Nullable so an absent value differs from a real 0; when null, the layer's exaggeration
        /// is left untouched rather than reset.
        /// </summary>
        private double? verticalExaggeration;

        private double? originalVerticalExaggeration;

        private string verticalUnitWkt;

        private string originalVerticalUnitWkt;

        private string elevationExpression;

        private string originalElevationExpression;

        private string elevationExpressionInfoJson;

        private string originalElevationExpressionInfoJson;

        public ElevationSettingsAction()
            : base(StringResourceDecoder.Decrypt("", 57531))
        {
        }

        public override string Caption => Properties.Resources.CapElevation;

        /// <summary>
        /// Selection, change-set handling and deletion accept any FeatureLayer whatever its
        /// definition; the CIMFeatureLayer check happens only in the methods that touch the
        /// definition.
        /// </summary>
        public override bool CanSelect(MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        public override bool CanDelete(MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        protected override bool IsSupported(MapMember mapMember)
        {
            // A null layer, or a definition that is not a CIMFeatureLayer, yields false with
            // nothing changed.
            CIMFeatureLayer cIMFeatureLayer = ((Layer)mapMember)?.GetDefinition() as CIMFeatureLayer;
            if (cIMFeatureLayer == null)
            {
                return false;
            }
            CIM3DLayerProperties cIM3DLayerProperties = cIMFeatureLayer.Layer3DProperties;
            // Creates the 3D properties object if it is missing, before exaggeration and unit are
            // assigned on it.
            if (cIM3DLayerProperties == null)
            {
                cIMFeatureLayer.Layer3DProperties = new CIM3DLayerProperties();
            }
            // Every working field is written, so an empty surface JSON, unit WKT or info JSON
            // removes that setting; for example, verticalUnitWkt null sets VerticalUnit to null.
            cIMFeatureLayer.LayerElevation = (!string.IsNullOrEmpty(elevationSurfaceJson)) ? CIMLayerElevationSurface.FromJson(elevationSurfaceJson, null) as CIMLayerElevationSurface : null;
            if (verticalExaggeration.HasValue)
            {
                cIMFeatureLayer.Layer3DProperties.VerticalExaggeration = verticalExaggeration.GetValueOrDefault();
            }
            cIMFeatureLayer.Layer3DProperties.VerticalUnit = (!string.IsNullOrEmpty(verticalUnitWkt)) ? LinearUnit.CreateLinearUnit(verticalUnitWkt) : null;
            cIMFeatureLayer.FeatureElevationExpression = elevationExpression;
            cIMFeatureLayer.FeatureElevationExpressionInfo = (!string.IsNullOrEmpty(elevationExpressionInfoJson)) ? CIMExpressionInfo.FromJson(elevationExpressionInfoJson, null) as CIMExpressionInfo : null;
            ((Layer)mapMember).SetDefinition(cIMFeatureLayer);
            return true;
        }

        protected override void Detach(MapMember mapMember)
        {
            CIMFeatureLayer cIMFeatureLayer = ((Layer)mapMember)?.GetDefinition() as CIMFeatureLayer;
            if (cIMFeatureLayer == null)
            {
                return;
            }
            // Serialized with the same serializationSettings as ReadValues so FromJson can parse
            // it back in RestorePreviousState; a part missing from the layer stays null.
            originalElevationSurfaceJson = cIMFeatureLayer.LayerElevation?.ToJson(serializationSettings);
            originalVerticalUnitWkt = cIMFeatureLayer.Layer3DProperties?.VerticalUnit?.Wkt;
            // Null when the definition has no 3D properties; RestorePreviousState then keeps
            // whatever exaggeration the layer has at that time.
            originalVerticalExaggeration = cIMFeatureLayer.Layer3DProperties?.VerticalExaggeration;
            originalElevationExpression = cIMFeatureLayer.FeatureElevationExpression;
            originalElevationExpressionInfoJson = cIMFeatureLayer.FeatureElevationExpressionInfo?.ToJson(serializationSettings);
        }

        protected override void RestorePreviousState(MapMember mapMember)
        {
            CIMFeatureLayer cIMFeatureLayer = ((Layer)mapMember)?.GetDefinition() as CIMFeatureLayer;
            if (cIMFeatureLayer == null)
            {
                return;
            }
            CIM3DLayerProperties cIM3DLayerProperties = cIMFeatureLayer.Layer3DProperties;
            if (cIM3DLayerProperties == null)
            {
                cIMFeatureLayer.Layer3DProperties = new CIM3DLayerProperties();
            }
            // Mirrors IsSupported but reads from the original fields, so a layer that had no
            // surface when Detach ran ends up with no surface.
            cIMFeatureLayer.LayerElevation = (!string.IsNullOrEmpty(originalElevationSurfaceJson)) ? CIMLayerElevationSurface.FromJson(originalElevationSurfaceJson, null) as CIMLayerElevationSurface : null;
            if (originalVerticalExaggeration.HasValue)
            {
                cIMFeatureLayer.Layer3DProperties.VerticalExaggeration = originalVerticalExaggeration.GetValueOrDefault();
            }
            cIMFeatureLayer.Layer3DProperties.VerticalUnit = (!string.IsNullOrEmpty(originalVerticalUnitWkt)) ? LinearUnit.CreateLinearUnit(originalVerticalUnitWkt) : null;
            cIMFeatureLayer.FeatureElevationExpression = originalElevationExpression;
            cIMFeatureLayer.FeatureElevationExpressionInfo = (!string.IsNullOrEmpty(originalElevationExpressionInfoJson)) ? CIMExpressionInfo.FromJson(originalElevationExpressionInfoJson, null) as CIMExpressionInfo : null;
            ((Layer)mapMember).SetDefinition(cIMFeatureLayer);
        }

        protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> store)
        {
            CIMFeatureLayer cIMFeatureLayer = ((Layer)mapMember)?.GetDefinition() as CIMFeatureLayer;
            if (cIMFeatureLayer == null)
            {
                return false;
            }
            // Also fills the working fields, so a later IsSupported without ApplyValues writes the
            // same settings back.
            elevationSurfaceJson = cIMFeatureLayer.LayerElevation?.ToJson(serializationSettings);
            verticalExaggeration = cIMFeatureLayer.Layer3DProperties?.VerticalExaggeration;
            verticalUnitWkt = cIMFeatureLayer.Layer3DProperties?.VerticalUnit?.Wkt;
            elevationExpression = cIMFeatureLayer.FeatureElevationExpression;
            elevationExpressionInfoJson = cIMFeatureLayer.FeatureElevationExpressionInfo?.ToJson(serializationSettings);
            // Dictionary.Add throws if a key is already present, so the store must not already
            // hold these entries.
            store.Add(StringResourceDecoder.Decrypt("", 59049), elevationSurfaceJson);
            store.Add("VERTICAL_EXAGGERATION", verticalExaggeration);
            store.Add(StringResourceDecoder.Decrypt("", 58470), verticalUnitWkt);
            store.Add("ELEVATION_EXPRESSION", elevationExpression);
            store.Add("ELEVATION_EXPRESSION_INFO_JSON", elevationExpressionInfoJson);
            return true;
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> data)
        {
            try
            {
                // A missing key throws KeyNotFoundException and a wrong-typed value throws
                // InvalidCastException; both are logged and reported as false, possibly after
                // earlier fields were already overwritten.
                elevationSurfaceJson = (string)data[StringResourceDecoder.Decrypt("", 60340)];
                // Unboxing a boxed double or null to double? succeeds; a boxed int here would fail
                // the cast and land in the catch.
                verticalExaggeration = (double?)data[StringResourceDecoder.Decrypt("", 63687)];
                verticalUnitWkt = (string)data[StringResourceDecoder.Decrypt("", 60645)];
                elevationExpression = (string)data[StringResourceDecoder.Decrypt("", 61520)];
                elevationExpressionInfoJson = (string)data[StringResourceDecoder.Decrypt("", 60955)];
                return true;
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 58942));
                return false;
            }
        }

        protected override void ClearState()
        {
            // Resets both the working and the original values before base.ClearState, so nothing
            // read from an earlier layer survives into the next read or restore.
            elevationSurfaceJson = CreateDefault<string>();
            originalElevationSurfaceJson = CreateDefault<string>();
            verticalExaggeration = CreateDefault<double?>();
            originalVerticalExaggeration = CreateDefault<double?>();
            verticalUnitWkt = CreateDefault<string>();
            originalVerticalUnitWkt = CreateDefault<string>();
            elevationExpression = CreateDefault<string>();
            originalElevationExpression = CreateDefault<string>();
            elevationExpressionInfoJson = CreateDefault<string>();
            originalElevationExpressionInfoJson = CreateDefault<string>();
            base.ClearState();
        }
    }
}
