/*
 * Captures and reapplies the colorizer of raster layers, and of the image sublayer of mosaic
 * layers, as a ConnectedLayerOption. ReadValues puts the string from SingletonHolder349.eivq for
 * each colorizer it finds into the values dictionary. ApplyValues keeps the incoming string in
 * pendingColorizerJson, and IsSupported passes it through InstanceHolder2345.exmy to SetColorizer.
 * Detach records the current colorizer string in savedColorizerJson so RestorePreviousState can
 * set it back, and ClearState empties both fields. ApplyValues must therefore run before
 * IsSupported, and Detach before RestorePreviousState, for the fields to hold the intended values.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Text.Json;
namespace SoldeVik.TelroDor.Internal{
internal sealed class RasterLayerSymbology:ConnectedLayerOption {
public const string RasterLayerSymbologyKey="RASTERLAYER_SYMBOLOGY";
private const string ColorizerKey="COLORIZER";
private string pendingColorizerJson;
private string savedColorizerJson;
public RasterLayerSymbology():base(@""){}
/// <summary>
/// Selection accepts only BasicRasterLayer, while change sets and deletion also accept MosaicLayer.
/// </summary>
public override bool CanSelect(MapMember mapMember){return base.CanSelect(mapMember)&&mapMember is BasicRasterLayer;}
public override bool CanHandle_ChangeSet(MapMember mapMember){return base.CanHandle_ChangeSet(mapMember)&&(mapMember is BasicRasterLayer||mapMember is MosaicLayer);}
public override bool CanDelete(MapMember mapMember){return base.CanDelete(mapMember)&&(mapMember is BasicRasterLayer||mapMember is MosaicLayer);}
protected override bool ReadValues(MapMember mapMember,Dictionary<string,object>values){
base.ReadValues(mapMember,values);
BasicRasterLayer rasterLayer=mapMember as BasicRasterLayer;
// The colorizer comes from the layer's CIM definition; when the definition or its colorizer is
// null, nothing is added to values.
if(rasterLayer!=null){CIMRasterLayer definition=rasterLayer.GetDefinition() as CIMRasterLayer;CIMRasterColorizer colorizer=definition?.Colorizer;string colorizerJson=colorizer==null?null:SingletonHolder349.eivq(colorizer,serializationSettings);if(colorizerJson!=null){values[@""]=colorizerJson;}}
MosaicLayer mosaicLayer=mapMember as MosaicLayer;
// A member that is not a mosaic layer returns here, so a mosaic layer adds its image sublayer's
// colorizer through the steps below.
if(mosaicLayer==null){return true;}
ImageMosaicSubLayer imageLayer=mosaicLayer.GetImageLayer();
CIMBaseLayer imageDefinition=imageLayer==null?null:imageLayer.GetDefinition();
CIMRasterLayer imageRasterDefinition=imageDefinition as CIMRasterLayer;
CIMRasterColorizer imageColorizer=imageRasterDefinition?.Colorizer;
string imageColorizerJson=imageColorizer==null?null:SingletonHolder349.eivq(imageColorizer,serializationSettings);
if(imageColorizerJson!=null){values[@""]=imageColorizerJson;}
return true;}
protected override bool ApplyValues(IReadOnlyDictionary<string,object>values){
// A missing entry leaves colorizerValue null, so pendingColorizerJson becomes null; a non-string
// value makes the cast throw, which is logged and returns false.
try{base.ApplyValues(values);values.TryGetValue(@"",out object colorizerValue);pendingColorizerJson=(string)colorizerValue;return true;}
catch(Exception ex){SingletonHolder0384.LogError(ex,@"");}
return false;}
protected override bool IsSupported(MapMember mapMember){
BasicRasterLayer rasterLayer=null;
MosaicLayer mosaicLayer=mapMember as MosaicLayer;
// For a mosaic layer the image sublayer is the target; any other member counts only if it is a
// BasicRasterLayer.
if(mosaicLayer!=null){rasterLayer=mosaicLayer.GetImageLayer();}
else{BasicRasterLayer basicLayer=mapMember as BasicRasterLayer;if(basicLayer!=null){rasterLayer=basicLayer;}}
// The method returns true even when no raster layer was found and no colorizer was set.
if(rasterLayer!=null){rasterLayer.SetColorizer(InstanceHolder2345.exmy(pendingColorizerJson));}
return true;}
protected override void Detach(MapMember mapMember){
CIMRasterLayer definition=null;
MosaicLayer mosaicLayer=mapMember as MosaicLayer;
if(mosaicLayer!=null){ImageMosaicSubLayer imageLayer=mosaicLayer.GetImageLayer();CIMBaseLayer baseDefinition=imageLayer==null?null:imageLayer.GetDefinition();definition=baseDefinition as CIMRasterLayer;}
else{BasicRasterLayer rasterLayer=mapMember as BasicRasterLayer;if(rasterLayer!=null){definition=rasterLayer.GetDefinition() as CIMRasterLayer;}}
CIMRasterColorizer colorizer=definition?.Colorizer;
// A missing definition or colorizer stores null, and RestorePreviousState later passes that null
// to InstanceHolder2345.exmy.
savedColorizerJson=colorizer==null?null:SingletonHolder349.eivq(colorizer,serializationSettings);}
protected override void RestorePreviousState(MapMember mapMember){
base.RestorePreviousState(mapMember);
BasicRasterLayer rasterLayer=null;
MosaicLayer mosaicLayer=mapMember as MosaicLayer;
if(mosaicLayer!=null){rasterLayer=mosaicLayer.GetImageLayer();}
else if(mapMember is BasicRasterLayer){rasterLayer=(BasicRasterLayer)mapMember;}
if(rasterLayer!=null){rasterLayer.SetColorizer(InstanceHolder2345.exmy(savedColorizerJson));}}
/// <summary>
/// Both colorizer fields are reset before the base class clears its own state.
/// </summary>
protected override void ClearState(){pendingColorizerJson=CreateDefault<string>();savedColorizerJson=CreateDefault<string>();base.ClearState();}
/// <summary>
/// The type name read from the JSON selects one of eight colorizer readers; an unmatched name, or
/// an exception that is logged, yields null.
/// </summary>
private static CIMRasterColorizer ParseColorizer(string json){
try{string typeName=InstanceHolder2256.exmg(json,@"",default(JsonDocumentOptions));
if(typeof(CIMRasterClassifyColorizer).Name==typeName){return InstanceHolder2266.exmi(json,null);}
if(typeof(CIMRasterCMYKColorizer).Name==typeName){return InstanceHolder2276.exmk(json,null);}
if(typeof(CIMRasterColorMapColorizer).Name==typeName){return InstanceHolder2286.exmm(json,null);}
if(typeof(CIMRasterDiscreteColorColorizer).Name==typeName){return InstanceHolder2295.exmo(json,null);}
if(typeof(CIMRasterRGBColorizer).Name==typeName){return InstanceHolder2305.exmq(json,null);}
if(typeof(CIMRasterStretchColorizer).Name==typeName){return InstanceHolder2315.exms(json,null);}
if(typeof(CIMRasterUniqueValueColorizer).Name==typeName){return InstanceHolder2325.exmu(json,null);}
if(typeof(CIMRasterVectorFieldColorizer).Name==typeName){return InstanceHolder2335.exmw(json,null);}}
catch(Exception ex){SingletonHolder0384.LogError(ex,@"");}
return null;}
/// <summary>
/// Returns null when the result is not a CIMRasterColorizer or when an exception is caught and
/// logged.
/// </summary>
private static CIMRasterColorizer DeserializeColorizer(string json){try{return SingletonHolder3622.elus(json,null) as CIMRasterColorizer;}catch(Exception ex){SingletonHolder0384.LogError(ex,@"");}return null;}}}
