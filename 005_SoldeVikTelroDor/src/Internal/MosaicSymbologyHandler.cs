/*
 * Saves and reapplies the raster colorizer symbology of mosaic and plain raster layers as a
 * connected layer option. ReadValues serializes a layer's colorizer to JSON under the COLORIZER
 * attribute; for a mosaic this is the colorizer of its image sublayer. ApplyValues keeps that JSON
 * in _colorizer, and IsSupported writes it onto the target layer. Detach captures the layer's
 * current colorizer into _selectedColorizer so that RestorePreviousState can put it back. FromJson
 * rebuilds the concrete colorizer class from the JSON "type" property.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;



namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MosaicSymbologyHandler : ConnectedLayerOption
    {
        public const string MosaicSymbologyKey = "MOSAICLAYER_SYMBOLOGY";
        private const string ColorizerKey = "COLORIZER";
        /// <summary>
        /// Colorizer JSON taken from the applied attributes and written to layers by IsSupported.
        /// </summary>
        private string _colorizer;
        /// <summary>
        /// Colorizer JSON captured from the layer in Detach and written back by
        /// RestorePreviousState.
        /// </summary>
        private string _selectedColorizer;

        public MosaicSymbologyHandler() : base( MosaicSymbologyKey )
        {
        }

        /// <summary>
        /// Selection is limited to mosaic layers, while change sets and deletion also accept plain
        /// BasicRasterLayer instances.
        /// </summary>
        public override bool CanSelect( MapMember mapMember ) => base.CanSelect(mapMember) && mapMember is MosaicLayer;
        public override bool CanHandle_ChangeSet( MapMember mapMember )
        {
            if( base.CanHandle_ChangeSet(mapMember) )
            {
                if( mapMember is BasicRasterLayer || mapMember is MosaicLayer ) return true;
            }
            return false;
        }
        public override bool CanDelete( MapMember mapMember )
        {
            if( base.CanDelete(mapMember) )
            {
                if( mapMember is BasicRasterLayer || mapMember is MosaicLayer ) return true;
            }
            return false;
        }

        protected override bool ReadValues( MapMember mapMember, Dictionary<string, object> attributes )
        {
            base.ReadValues( mapMember, attributes );
            // A mosaic layer carries its colorizer on the image sublayer, so the definition is
            // read from GetImageLayer; a null sublayer or definition yields no JSON.
            if( mapMember is MosaicLayer mosaicLayer )
            {
                var subLayer = mosaicLayer.GetImageLayer();
                var colorizerJson = (subLayer?.GetDefinition() as CIMRasterLayer)?.Colorizer?.ToJson(serializationSettings);
                // The key is written only when a colorizer exists, so a layer without one leaves
                // the attributes unchanged.
                if( colorizerJson != null )
                {
                    attributes[ ColorizerKey ] = colorizerJson;
                }
            }
            if( mapMember is BasicRasterLayer basicRasterLayer && basicRasterLayer.GetDefinition() is CIMRasterLayer cimRasterLayer )
            {
                var colorizerJson = cimRasterLayer?.Colorizer?.ToJson(serializationSettings);
                if( colorizerJson != null )
                {
                    attributes[ ColorizerKey ] = colorizerJson;
                }
            }
            // Reports success even when no colorizer was found.
            return true;
        }

        protected override bool ApplyValues( IReadOnlyDictionary<string, object> attributes )
        {
            try
            {
                base.ApplyValues( attributes );
                // A missing key leaves colorizer null, so _colorizer becomes null. A non-string
                // value makes the cast throw, and the catch logs it and returns false.
                attributes.TryGetValue(ColorizerKey, out var colorizer);
                _colorizer = (string)colorizer;
                return true;
            }
            catch( Exception ex )
            {
                Log.Exception(ex);
            }
            return false;
        }
        private static CIMRasterColorizer FromJson(string json)
        {
            // Null or empty JSON maps to null, which is also what callers get for any input that
            // cannot be decoded.
            if( String.IsNullOrEmpty(json) ) return null;
            try
            {
                // The "type" property must match a simple CLR class name, for example
                // "CIMRasterStretchColorizer" selects CIMRasterStretchColorizer.FromJson.
                // Malformed JSON or a missing "type" throws, and the catch logs it.
                var colorizerType = JsonDocument.Parse(json).RootElement.GetProperty("type").GetString();
                if( typeof(CIMRasterClassifyColorizer).Name == colorizerType)
                {
                    return CIMRasterClassifyColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterCMYKColorizer).Name == colorizerType )
                {
                    return CIMRasterCMYKColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterColorMapColorizer).Name == colorizerType )
                {
                    return CIMRasterColorMapColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterDiscreteColorColorizer).Name == colorizerType )
                {
                    return CIMRasterDiscreteColorColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterRGBColorizer).Name == colorizerType )
                {
                    return CIMRasterRGBColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterStretchColorizer).Name == colorizerType )
                {
                    return CIMRasterStretchColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterUniqueValueColorizer).Name == colorizerType )
                {
                    return CIMRasterUniqueValueColorizer.FromJson(json);
                }
                else if( typeof(CIMRasterVectorFieldColorizer).Name == colorizerType )
                {
                    return CIMRasterVectorFieldColorizer.FromJson(json);
                }
            }
            catch( Exception ex )
            {
                Log.Exception(ex);
            }
            // Reached on a parse error or when the type name matches none of the listed colorizer
            // classes.
            return null;
        }

        /// <summary>
        /// Despite its name, this method applies the stored colorizer to the layer as a side effect
        /// and returns true for every map member. Types other than mosaic or raster layers are left
        /// untouched.
        /// </summary>
        protected override bool IsSupported( MapMember mapMember )
        {
            BasicRasterLayer basicRasterLayer = null;
            if( mapMember is MosaicLayer mosaicLayer )
            {
                basicRasterLayer = mosaicLayer.GetImageLayer();
            }
            else if( mapMember is BasicRasterLayer lyr )
            {
                basicRasterLayer = lyr;
            }
            if( basicRasterLayer is not null )
            {
                // When _colorizer is null or undecodable, FromJson returns null and that null is
                // passed to SetColorizer.
                basicRasterLayer.SetColorizer(FromJson(_colorizer));
            }
            return true;
        }
        protected override void Detach( MapMember mapMember )
        {
            CIMRasterLayer cimRasterLayer = null;
            if( mapMember is MosaicLayer mosaicLayer )
            {
                var subLayer = mosaicLayer.GetImageLayer();
                cimRasterLayer = subLayer?.GetDefinition() as CIMRasterLayer;
            }
            else if( mapMember is BasicRasterLayer basicRasterLayer )
            {
                cimRasterLayer = basicRasterLayer.GetDefinition() as CIMRasterLayer;
            }
            // Stays null when the layer has no CIMRasterLayer definition or no colorizer, so a
            // later restore passes null to SetColorizer.
            _selectedColorizer = cimRasterLayer?.Colorizer?.ToJson(serializationSettings);
        }
        protected override void ClearState()
        {
            // Both JSON snapshots are reset before the base class clears its own state.
            _colorizer = CreateDefault<string>();
            _selectedColorizer = CreateDefault<string>();
            base.ClearState();
        }

        protected override void RestorePreviousState( MapMember mapMember )
        {
            base.RestorePreviousState( mapMember );
            BasicRasterLayer basicRasterLayer = null;
            if( mapMember is MosaicLayer mosaicLayer )
            {
                basicRasterLayer = mosaicLayer.GetImageLayer();
            }
            else if( mapMember is BasicRasterLayer lyr )
            {
                basicRasterLayer = lyr;
            }
            if( basicRasterLayer is not null )
            {
                // Reapplies the colorizer captured in Detach to the same kind of target that
                // IsSupported writes to.
                basicRasterLayer.SetColorizer(FromJson(_selectedColorizer));
            }
        }
    }
}
