/*
 * Captures a feature layer's renderer, symbol layer drawing and 3D layer properties as JSON text
 * and stores them in a dictionary under fixed keys. It then writes them onto other feature layers.
 * ReadValues serializes them from a source layer, and ApplyValues reloads the same fields from a
 * dictionary. IsSupported sets them on a target layer, rebuilding the renderer through
 * RendererSymbolReplacer when the geometry types differ. Detach keeps a separate snapshot of a
 * layer's own settings, which RestorePreviousState writes back, and ClearState empties every
 * field.
 */
using System;
using System.Collections.Generic;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Keeps the symbology of a feature layer (renderer, symbol layer drawing and 3D properties) and applies it to other feature layers
    /// </summary>
    internal sealed class SymbologyTemplate : ConnectedLayerOption
    {
        public const string FeatureLayerSymbologyKey = "FEATURELAYER_SYMBOLOGY";

        /// <summary>
        /// Geometry type of the layer the template was read from. It is compared with a target's
        /// shape type to decide whether symbols need converting.
        /// </summary>
        private esriGeometryType m_EGeomType;

        private const string s_sGeomKey = "GEOMETRY_TYPE";

        private const string s_sRendererKey = "RENDERER";
        /// <summary>
        /// The plain fields hold the template's JSON. The Detached fields hold a target layer's own
        /// JSON so that it can be restored later.
        /// </summary>
        private string m_sRendererText;
        private string m_sDetachedRendererText;

        private const string s_sDrawingKey = "SYMBOL_LAYER_DRAWING";
        private string m_sDrawingText;
        private string m_sDetachedDrawingText;

        private const string s_s3dKey = "LAYER_3D_PROPERTIES";
        private string m_s3dText;
        private string m_sDetached3dText;

        public SymbologyTemplate() : base(StringResourceDecoder.Decrypt("", 61285))
        {
        }

        public override bool CanSelect(MapMember layer)
        {
            if (!base.CanSelect(layer))
                return false;

            if (layer is not FeatureLayer test)
                return false;
            // A layer whose shape type is esriGeometryNull has no geometry, so there is no
            // symbology to take from it.
            return test.ShapeType != esriGeometryType.esriGeometryNull;
        }

        public override bool CanHandle_ChangeSet(MapMember layer)
        {
            if (!base.CanHandle_ChangeSet(layer))
                return false;

            if (layer is not FeatureLayer test)
                return false;
            if (test.ShapeType == esriGeometryType.esriGeometryNull)
                return false;
            // Besides having a geometry, the layer must be able to take the stored renderer, given
            // its shape type.
            return IsFeatureRendererCompatible(test);
        }

        public override bool CanDelete(MapMember layer)
        {
            if (!base.CanDelete(layer))
                return false;

            if (layer is not FeatureLayer test)
                return false;
            if (test.ShapeType == esriGeometryType.esriGeometryNull)
                return false;
            return IsFeatureRendererCompatible(test);
        }

        protected override bool ReadValues(MapMember layerAD, Dictionary<string, object> dict)
        {
            #region context-sensitive attribute ADs
            if (layerAD is FeatureLayer layer)
            {
                m_EGeomType = layer.ShapeType;
                // Stored as an int in the dictionary; ApplyValues casts it back to the enum.
                dict[s_sGeomKey] = (int)m_EGeomType;

                CIMRenderer optRenderer = layer.GetRenderer();
                // With no renderer, the renderer key is left out of the dictionary.
                if (optRenderer != null)
                {
                    m_sRendererText = optRenderer.ToJson(serializationSettings);
                    dict[s_sRendererKey] = m_sRendererText;
                }

                // Symbol layer drawing and 3D properties exist only on CIMGeoFeatureLayerBase
                // definitions. Other definitions add no entries for them.
                if (layer.GetDefinition() is CIMGeoFeatureLayerBase cimglfltDefn)
                {
                    CIMSymbolLayerDrawing drawing = cimglfltDefn.SymbolLayerDrawing;
                    // A null drawing gives null text, so its key is not written.
                    m_sDrawingText = drawing != null ? drawing.ToJson(serializationSettings) : null;
                    if (m_sDrawingText != null)
                        dict[s_sDrawingKey] = m_sDrawingText;

                    CIM3DLayerProperties properties = cimglfltDefn.Layer3DProperties;
                    m_s3dText = properties != null ? properties.ToJson(serializationSettings) : null;
                    if (m_s3dText != null)
                        dict[s_s3dKey] = m_s3dText;
                }
            }
            #endregion
            // The base class adds its own entries, and its result becomes this method's result.
            return base.ReadValues(layerAD, dict);
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> dict)
        {
            #region context-sensitive attributes from AD
            // A missing key leaves val null. The geometry type then falls back to
            // esriGeometryNull, and each text field falls back to null.
            dict.TryGetValue(s_sGeomKey, out var val);
            m_EGeomType = val != null ? (esriGeometryType)val : esriGeometryType.esriGeometryNull;
            dict.TryGetValue(s_sRendererKey, out val);
            m_sRendererText = (string)val;
            dict.TryGetValue(s_sDrawingKey, out val);
            m_sDrawingText = (string)val;
            dict.TryGetValue(s_s3dKey, out val);
            m_s3dText = (string)val;
            #endregion
            return base.ApplyValues(dict);
        }

        protected override bool IsSupported(MapMember layerAD)
        {
            if (layerAD is FeatureLayer l)
            {
                // Example: a template read from a polygon layer and applied to a point layer gets
                // its renderer rebuilt for the point shape type. A matching type takes the
                // renderer JSON unchanged.
                if (l.ShapeType != m_EGeomType)
                {
                    var renderer = new RendererSymbolReplacer(CIMRenderer.FromJson(m_sRendererText), l, m_EGeomType, l.ShapeType).BuildRenderer();
                    l.SetRenderer(renderer);
                }
                else
                    l.SetRenderer(CIMRenderer.FromJson(m_sRendererText));

                if (l.GetDefinition() is CIMGeoFeatureLayerBase cimLayer)
                {
                    // Empty or whitespace text clears the property rather than being parsed.
                    cimLayer.Layer3DProperties = !string.IsNullOrWhiteSpace(m_s3dText) ? CIM3DLayerProperties.FromJson(m_s3dText, null) : null;
                    cimLayer.SymbolLayerDrawing = !string.IsNullOrWhiteSpace(m_sDrawingText) ? CIMSymbolLayerDrawing.FromJson(m_sDrawingText, null) : null;
                    // Changes to the definition take effect on the layer only through
                    // SetDefinition.
                    l.SetDefinition(cimLayer);
                }
            }
            return true;
        }

        protected override void Detach(MapMember inputAD)
        {
            #region Background tasks
            // Records the layer's current renderer, 3D properties and drawing before the template
            // overwrites them.
            if (inputAD is FeatureLayer layer)
            {
                CIMRenderer renderer = layer.GetRenderer();
                // A missing renderer, property or drawing is recorded as null text.
                m_sDetachedRendererText = renderer != null ? renderer.ToJson(serializationSettings) : null;
                if (layer.GetDefinition() is CIMGeoFeatureLayerBase cimLayer)
                {
                    CIM3DLayerProperties properties = cimLayer.Layer3DProperties;
                    m_sDetached3dText = properties != null ? properties.ToJson(serializationSettings) : null;
                    CIMSymbolLayerDrawing drawing = cimLayer.SymbolLayerDrawing;
                    m_sDetachedDrawingText = drawing != null ? drawing.ToJson(serializationSettings) : null;
                }
            }
            #endregion
        }

        protected override void RestorePreviousState(MapMember inputAD)
        {
            // The base state is restored first; then the layer's own renderer and definition
            // settings are put back from the detached snapshot.
            base.RestorePreviousState(inputAD);
            if (inputAD is FeatureLayer layer)
            {
                layer.SetRenderer(CIMRenderer.FromJson(m_sDetachedRendererText));
                var cimLayer = layer.GetDefinition() as CIMGeoFeatureLayerBase;

                if (cimLayer != null)
                {
                    // As when applying, blank snapshot text clears the property on the layer.
                    cimLayer.Layer3DProperties = !string.IsNullOrWhiteSpace(m_sDetached3dText) ? CIM3DLayerProperties.FromJson(m_sDetached3dText, null) : null;
                    cimLayer.SymbolLayerDrawing = !string.IsNullOrWhiteSpace(m_sDetachedDrawingText) ? CIMSymbolLayerDrawing.FromJson(m_sDetachedDrawingText, null) : null;
                    layer.SetDefinition(cimLayer);
                }
            }
        }

        protected override void ClearState()
        {
            // Resets the template to "no geometry", which makes the stored renderer count as
            // unread for compatibility checks.
            m_EGeomType = esriGeometryType.esriGeometryNull;

            m_sRendererText = CreateDefault<string>();
            m_sDetachedRendererText = CreateDefault<string>();
            m_sDrawingText = CreateDefault<string>();
            m_sDetachedDrawingText = CreateDefault<string>();
            m_s3dText = CreateDefault<string>();
            m_sDetached3dText = CreateDefault<string>();

            base.ClearState();
        }

        #region helperfunctions
        /// <summary>
        /// A parse failure is logged and turned into null instead of being thrown to the caller.
        /// </summary>
        private static CIMRenderer FromTextRendererFormat(string sText)
        {
            try
            {
                return CIMRenderer.FromJson(sText);
            }
            catch (Exception e)
            {
                Log.Error(e, StringResourceDecoder.Decrypt("", 57946));
            }
            return null;
        }

        /// <summary>
        /// Checks renderer compatibility by geometry type and renderer kind
        /// </summary>
        /// <returns></returns>
        bool IsFeatureRendererCompatible(FeatureLayer toFL)
        {
            // With the same geometry type, the stored renderer fits as-is, so it is not parsed.
            if (toFL.ShapeType == m_EGeomType)
                return true;
            var test = CIMRenderer.FromJson(m_sRendererText);
            // No stored renderer text means nothing can be transferred across geometry types.
            if (test == null)
                return false;
            // Simple and unique-value renderers are accepted for any shape type.
            if (test is CIMSimpleRenderer || test is CIMUniqueValueRenderer)
                return true;
            // Renderer kinds other than simple, unique-value and class-breaks are rejected.
            if (!(test is CIMClassBreaksRenderer break_rndr))
                return false;
            var break_type = break_rndr.ClassBreakType;
            // Class-break renderers are accepted only when they vary by colour (graduated or
            // unclassed). Any other class-break type returns false.
            return break_type == ClassBreakType.GraduatedColor || break_type == ClassBreakType.UnclassedColor;
        }
        #endregion
    }
}
