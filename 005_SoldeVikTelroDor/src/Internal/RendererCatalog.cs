/*
 * Lists every concrete CIMRenderer subclass in the assembly that defines CIMRenderer, and builds
 * renderers from XML or JSON text. RendererTypes loads that list on first access and caches it.
 * FromXml and ParseRenderer return default when Slot260.cpca is true for the input or when they
 * catch and log an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml;
using System.Xml.Serialization;
using ArcGIS.Core.CIM;
namespace SoldeVik.TelroDor.Internal{
internal static class RendererCatalog {private static Type[] rendererTypes;
public static Type[] RendererTypes{get{Type[] types=rendererTypes;if(types==null){types=LoadRendererTypes();rendererTypes=types;}return types;}}
/// <summary>
/// If GetTypes throws, the error is logged and an empty array is returned, and RendererTypes caches
/// that empty array because it is not null.
/// </summary>
private static Type[] LoadRendererTypes(){try{return typeof(CIMRenderer).Assembly.GetTypes().Where(type=>type.IsClass&&!type.IsAbstract&&type.IsSubclassOf(typeof(CIMRenderer))).ToArray();}catch(Exception ex){SingletonHolder0384.LogError(ex,@"");return[];}}
public static CIMRenderer FromXml(Type rendererType,string xml){if(Slot260.cpca(xml)){return default;}
// rendererType needs a parameterless constructor and must implement IXmlSerializable; otherwise
// default is returned, either directly or through the logged exception.
try{if(Activator.CreateInstance(rendererType) is not IXmlSerializable serializable){return default;}
StringReader stringReader=new StringReader(xml);
try{XmlTextReader xmlReader=new XmlTextReader(stringReader);
// Setting XmlResolver to null stops the reader from resolving external resources, and whitespace
// is kept for ReadXml.
try{xmlReader.WhitespaceHandling=WhitespaceHandling.All;xmlReader.XmlResolver=null;serializable.ReadXml(xmlReader);return serializable as CIMRenderer;}
finally{if(xmlReader!=null){xmlReader.Dispose();}}}
finally{if(stringReader!=null){stringReader.Dispose();}}}
catch(Exception ex){SingletonHolder0384.LogError(ex,string.Concat(@"",rendererType?.Name,@""));}
return default;}
public static CIMRenderer ParseRenderer(string json){if(Slot260.cpca(json)){return default;}
// typeName is only used in the error message.
string typeName=InstanceHolder2256.exmg(json,@"",default(JsonDocumentOptions));
try{return SingletonHolder3622.elus(json,null) as CIMRenderer;}
catch(Exception ex){SingletonHolder0384.LogError(ex,string.Concat(@"",typeName,@""));}
return default;}}}
