/*
 * Builds map layers from a GPX file that is opened through a plugin datastore. CreateGpxLayer
 * lists the datastore's tables. When there is more than one, it first creates a group layer named
 * after the file and places every feature layer inside it. Each table's name suffix must parse as
 * a GpxFeatureType, and each layer gets a palette-based unique-value renderer, a grey line
 * renderer for polylines, or no explicit renderer. The datastore is disposed in a finally block
 * whether the method returns or throws.
 */
using System;
using System.IO;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.GPX;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GpxLayerFactory
    {
        private GpxLayerFactory() { }

        /// <summary>
        /// Eagerly created single instance; the private constructor keeps other code from creating
        /// more.
        /// </summary>
        private static readonly GpxLayerFactory _Instance = new GpxLayerFactory();

        public static GpxLayerFactory Instance => _Instance;

        public MapMember CreateGpxLayer(string path, ILayerContainerEdit destinationDataset, ICancelTracker cancelTracker = null)
        {
            #region Method Precondition Assertions
            
            // A null destination returns null before any datastore is opened.
            if (destinationDataset == null)
                return null;

            // This sits outside the try, so a failure here, such as new Uri throwing on a relative
            // path, skips the finally block.
            var Datastore = new PluginDatastore(new PluginDatasourceConnectionPath(GpxDatasource.PluginDatasourceID, new Uri(path)));
            #endregion

            string _type;
            bool valid;
            FeatureLayer layer;
            GeometryType geomType;
            CIMRenderer renderer;
            CIMUniqueValueRenderer ur;

            try
            {
                var fcs = Datastore.GetTableNames();
                var num = fcs.Count;
                if (!(num > 0))
                    return null;
                MapMember result = null;
                valid = true;
                // valid sets whether child layers start expanded: true when one table goes
                // directly into the destination, false when several tables share a new group layer
                // created at index 0.
                if (num > 1)
                {
                    var name = Path.GetFileNameWithoutExtension(path);
                    destinationDataset = LayerFactory.Instance.CreateGroupLayer(destinationDataset, 0, name);
                    valid = false;
                }

                foreach (var src in fcs.Reverse())
                {
                    // The enum name is the text after the last underscore, so a table named a_b_C
                    // yields C. Enum.Parse throws ArgumentException for a non-member, which aborts
                    // the whole method.
                    _type = src.Split('_').Last();
                    _ = (GpxFeatureType)Enum.Parse(typeof(GpxFeatureType), _type);

                    // The using statement disposes the feature class at the end of each iteration,
                    // after the layer has been created from it.
                    using var featureClass = (FeatureClass)Datastore.OpenTable(src);
                    var flp = new FeatureLayerCreationParams(featureClass);
                    layer = LayerFactory.Instance.CreateLayer<FeatureLayer>(flp, destinationDataset);

                    layer.SetExpanded(valid);

                    geomType = featureClass.GetDefinition().GetShapeType();
                    renderer = null;

                    // FindField returns -1 when the field is absent, and the > 0 test also skips a
                    // palette field at index 0.
                    if (featureClass.GetDefinition().FindField(ColorPalette2.PaletteKey) > 0)
                    {
                        // Values that match no palette class fall back to this grey 2-point
                        // default symbol.
                        ur = new CIMUniqueValueRenderer
                        {
                            DefaultLabel = "",
                            DefaultSymbol = new CIMSymbolReference
                            {
                                Symbol = SymbolFactory.Instance.ConstructLineSymbol(ColorFactory.Instance.GreyRGB, 2.0)
                            },
                            UseDefaultSymbol = true
                        };
                        ur.Fields = new[] { ColorPalette2.PaletteKey };
                        ur.Groups = new[]
                        {
                            new CIMUniqueValueGroup
                            {
                                Heading = "",
                                Classes = ColorPalette2.Colors
                                    .Select(r =>
                                    {
                                        var label = r.Key.ToString();
                                        var value = r.Value;
                                        // The alpha value is rescaled from 0–255 to 0–100, so 255
                                        // gives 100 and 128 gives about 50.2.
                                        var color = ColorFactory.Instance.CreateRGBColor(value.Red, value.Green, value.Blue, value.Alpha / 255f * 100f);
                                        var uvc = new CIMUniqueValueClass();
                                        uvc.Label = label;
                                        // A class matches rows whose palette field holds the same
                                        // text as the palette key's ToString.
                                        uvc.Values = new CIMUniqueValue[] { new CIMUniqueValue { FieldValues = new[] { label } } };
                                        uvc.Symbol = new CIMSymbolReference
                                        {
                                            Symbol = SymbolFactory.Instance.ConstructLineSymbol(color, 2.0)
                                        };
                                        return uvc;
                                    }).ToArray()
                            }
                        };

                        renderer = ur;
                    }
                    else if (geomType == GeometryType.Polyline)
                    {
                        var sr = new CIMSimpleRenderer();
                        sr.Symbol = new CIMSymbolReference
                        {
                            Symbol = SymbolFactory.Instance.ConstructLineSymbol(ColorFactory.Instance.GreyRGB, 2.0)
                        };
                        renderer = sr;
                    }

                    if (renderer != null)
                    {
                        layer.SetRenderer(renderer);
                    }

                    // result ends as the last layer created, and it is returned only when no group
                    // layer is involved.
                    result = layer;
                }

                // A GroupLayer passed in by the caller also takes this path, so a single table
                // placed into it still returns the group, expanded.
                if (!(destinationDataset is GroupLayer gl))
                    return result;

                gl.SetExpanded(true);
                return gl;
            }
            finally
            {
                if (Datastore != null)
                    Datastore.Dispose();
            }
        }
    }
}
