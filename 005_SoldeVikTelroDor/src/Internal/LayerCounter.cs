/*
 * Exports a set of map layers and datasets, clipped to one extent, into a KML document and, when
 * labels go to a separate file, a second document for the labels. The constructor builds the
 * output writer and the feature, raster and style helpers, and creates the secondary writer only
 * when the placement options call for it. ExecuteAsync builds fresh documents and can count the
 * work for the tracker first. It then walks each layer through ExportLayerAsync and attaches the
 * finished documents to their writers. ExportLayerAsync recurses through group layers and picks a
 * feature, image or raster path for each leaf, so ExecuteAsync must run before it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Exceptions;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LayerCounter : IDisposable
    {
        /// <summary>
        /// Export settings read throughout; labels, bounds, selection and placement choices all
        /// come from here.
        /// </summary>
        private readonly ExportOptions2 _options;
        /// <summary>
        /// Clip geometry used by both the counting queries and every exporter.
        /// </summary>
        private readonly Geometry _extent;
        private readonly IEnumerable<LayerDatasetInfo> _layers;
        /// <summary>
        /// Primary writer created from ExportName; the raster exporter and style builder are bound
        /// to it in the constructor.
        /// </summary>
        private readonly ISymbolEditor _output;
        /// <summary>
        /// Stays null unless labels are exported to a separate file, and every secondary step
        /// checks for that.
        /// </summary>
        private readonly ISymbolEditor _secondaryOutput;
        private readonly RasterKmlExporter _rasterExporter;
        private readonly KmlFeatureExporter _featureExporter;
        /// <summary>
        /// Shared by all layers: each call to BuildStyles is followed by reading its StyleMap into
        /// the document.
        /// </summary>
        private readonly KmlFeatureExporter.StyleBuilder _styleBuilder;
        private bool _disposed;
        /// <summary>
        /// Created in ExecuteAsync, not the constructor, so ExportLayerAsync depends on
        /// ExecuteAsync having run first.
        /// </summary>
        private Document _document;
        private Document _secondaryDocument;

        /// <summary>
        /// Receives the name of each top-level layer whose export threw anything other than a
        /// cancellation.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// One instance for the whole run, passed to every CreateFieldMapping call across all
        /// layers.
        /// </summary>
        private readonly IPathResolver _pathResolver = new UniqueNameGenerator();

        public LayerCounter(ExportOptions2 options, Geometry extent, IEnumerable<LayerDatasetInfo> layers)
        {
            _options = options ?? throw new ArgumentNullException(nameof(options));
            _extent = extent ?? throw new ArgumentNullException(nameof(extent));
            _layers = layers ?? throw new ArgumentNullException(nameof(layers));

            _output = ExporterFactory.Create(options.ExportName);
            _rasterExporter = new RasterKmlExporter(_options, _extent, _output);
            _featureExporter = new KmlFeatureExporter(_options, _extent);
            _styleBuilder = new KmlFeatureExporter.StyleBuilder(_output);

            PlacementOptions placement = _options.Resolution;
            // The secondary writer is made only when placement options exist, labels are requested
            // and the location is None. For example, an ExportName of C:\out\map.kmz gives a
            // secondary file at C:\out\map_secondary.kmz.
            if (placement != null && _options.Options.CreateLabels && placement.Location == SortDirectionKind.None)
            {
                string outputPath = options.ExportName;
                string folderPath = Path.GetDirectoryName(outputPath);
                string fileName = Path.GetFileNameWithoutExtension(outputPath);
                string extension = Path.GetExtension(outputPath);
                string secondaryName = string.Concat(fileName, "_secondary", extension);
                _secondaryOutput = ExporterFactory.Create(Path.Combine(folderPath, secondaryName));
            }
        }

        /// <summary>
        /// Gets the names of the layers that failed to export
        /// </summary>
        public IReadOnlyCollection<string> Messages => _messages;

        public async Task ExecuteAsync(ICancelTracker tracker = null)
        {
            try
            {
                // Each call starts from new documents with fresh ids, so output from an earlier
                // call is not carried into the next.
                _document = new Document { Id = KmlObject.NewId(), Fields = new List<StyleSelector>() };
                if (_secondaryOutput != null)
                    _secondaryDocument = new Document { Id = KmlObject.NewId(), Fields = new List<StyleSelector>() };

                if (tracker != null)
                {
                    // Counting runs a count query for every feature source before any export
                    // starts, and it happens only when a tracker is supplied.
                    long total = _layers.Sum(layer => CountItems(layer));
                    tracker.InitCancelTracker(0, total, 1);
                }

                foreach (LayerDatasetInfo layer in _layers)
                {
                    // A cancellation is rethrown to stop the whole run. Any other failure is
                    // recorded and the loop moves on to the next layer, and any folder or schema
                    // already added for the failed layer stays in the document.
                    try
                    {
                        await ExportLayerAsync(layer, _document, tracker, _secondaryDocument);
                    }
                    catch (UserCancelException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        _messages.Add(layer.Name);
                        SingletonHolder0275.LogException(ex);
                    }
                }

                // Documents are attached only after every layer is processed, so a cancellation
                // that escapes the loop leaves both writers without content.
                IKmlDocument kml = KmlDatasetFactory.Instance.CreateDataset();
                kml.AddPlacemark(_document);
                _output.Attach(kml);

                if (_secondaryDocument != null && _secondaryOutput != null)
                {
                    IKmlDocument secondaryKml = KmlDatasetFactory.Instance.CreateDataset();
                    secondaryKml.AddPlacemark(_secondaryDocument);
                    _secondaryOutput.Attach(secondaryKml);
                }
            }
            catch (Exception ex)
            {
                // Cancellations also reach this point, so they are logged before being rethrown.
                SingletonHolder0275.LogException(ex);
                throw;
            }
        }

        /// <summary>
        /// Estimates the tracker total using the same type checks as ExportLayerAsync. Feature
        /// sources count their matching features, rasters count as 1, and disconnected or unknown
        /// sources count as 0. For example, a group holding a layer with 40 matching features and
        /// one raster layer gives 41.
        /// </summary>
        private long CountItems(LayerDatasetInfo info)
        {
            Layer layer = info.Layer;
            Dataset dataset = info.Dataset;

            // Annotation layers are not walked as groups and fall through to the later type
            // checks. Children are counted with only their Layer set, so a child never reaches the
            // dataset branches.
            if (layer is CompositeLayer composite && !(layer is AnnotationLayer))
            {
                long count = 0;
                foreach (Layer child in composite.Layers)
                    count += CountItems(new LayerDatasetInfo { Layer = child });
                return count;
            }

            if (layer is FeatureLayer featureLayer)
            {
                if (featureLayer.ConnectionStatus != ConnectionStatus.Connected)
                    return 0;

                SpatialReference spatialReference = featureLayer.GetSpatialReference();
                QueryFilter filter = KmlFeatureExporter.QueryFilters.CreateQueryFilter(
                    _extent, spatialReference, _options.Options.UseBound, string.Empty);
                return KmlFeatureExporter.QueryFilters.GetCount(new FeatureLayerSource(featureLayer), filter, _options.Options.BySelection);
            }

            if (layer is BasicRasterLayer rasterLayer)
            {
                if (rasterLayer.ConnectionStatus != ConnectionStatus.Connected)
                    return 0;
                return 1;
            }

            // Reached only when the layer is neither a feature layer nor a raster layer, which
            // lets a bare dataset be counted.
            if (dataset is FeatureClass featureClass)
            {
                SpatialReference spatialReference = featureClass.GetDefinition().GetSpatialReference();
                QueryFilter filter = KmlFeatureExporter.QueryFilters.CreateQueryFilter(
                    _extent, spatialReference, _options.Options.UseBound, string.Empty);
                return KmlFeatureExporter.QueryFilters.GetCount(new FeatureClassSource(featureClass), filter, _options.Options.BySelection);
            }

            return dataset is BasicRasterDataset ? 1 : 0;
        }

        /// <summary>
        /// Adds one layer's KML to the given container, recursing for groups. Folders go into the
        /// container passed in, while schemas and styles always go onto the top-level documents.
        /// </summary>
        private async Task ExportLayerAsync(LayerDatasetInfo info, NodeContainer container, ICancelTracker tracker, NodeContainer secondaryContainer = null)
        {
            Layer layer = info.Layer;
            Dataset dataset = info.Dataset;

            if (layer is CompositeLayer composite && !(layer is AnnotationLayer))
            {
                // Unlike leaf folders, the group folder gets an id. Children are placed inside it,
                // but the secondary container is passed on unchanged, so label folders for
                // children sit directly under the parent's secondary container.
                var groupFolder = new KmlFolder { Name = info.Name, Id = KmlObject.NewId() };
                container.AddPlacemark(groupFolder);

                for (int i = 0; i < composite.Layers.Count; i++)
                {
                    Layer child = composite.Layers[i];
                    var childInfo = new LayerDatasetInfo { Name = child.Name, Layer = child };
                    await ExportLayerAsync(childInfo, groupFolder, tracker, secondaryContainer);
                }
                return;
            }

            {
                // The folder is added before any check, so a disconnected or empty layer still
                // leaves an empty named folder.
                var folder = new KmlFolder { Name = info.Name };
                container.AddPlacemark(folder);
                container = folder;
            }

            if (secondaryContainer != null)
            {
                var secondaryFolder = new KmlFolder { Name = info.Name };
                secondaryContainer.AddPlacemark(secondaryFolder);
                secondaryContainer = secondaryFolder;
            }

            if (layer is FeatureLayer featureLayer)
            {
                if (featureLayer.ConnectionStatus != ConnectionStatus.Connected)
                {
                    Trace.TraceWarning("The layer's data source is not connected.");
                    return;
                }

                // Layers whose definition is a CIMGeoFeatureLayerBase are exported as placemarks
                // with a schema and styles. Any other feature layer goes through the image export
                // path below.
                if (featureLayer.GetDefinition() is CIMGeoFeatureLayerBase)
                {
                    FeatureClass layerFeatureClass = featureLayer.GetFeatureClass();
                    KmlSchema layerSchema = GeometryConversion.CreateFieldMapping(featureLayer, layerFeatureClass, _pathResolver);
                    _document.Parts.Add(layerSchema);
                    string schemaId = layerSchema.Id;
                    _styleBuilder.BuildStyles(featureLayer.GetDefinition() as CIMFeatureLayer, layerSchema, _options);
                    KmlFeatureExporter.PlacemarkSet layerPlacemarks = _featureExporter.ExportFeatures(
                        new FeatureLayerSource(featureLayer), _styleBuilder, schemaId, tracker);
                    container.AddPlacemarks(layerPlacemarks.Primary);

                    ICollection<StyleSelector> layerStyles = _styleBuilder.StyleMap.Values;
                    _document.Fields.AddRange(layerStyles);

                    // The secondary document gets the schema whenever it exists, but gets the
                    // styles and labels only when this layer produced at least one label.
                    if (_secondaryDocument == null || secondaryContainer == null)
                        return;

                    _secondaryDocument.Parts.Add(layerSchema);
                    IList<KmlFeature> layerLabels = layerPlacemarks.Secondary;
                    if (layerLabels == null || !layerLabels.Any())
                        return;

                    _secondaryDocument.Fields.AddRange(layerStyles);
                    secondaryContainer.AddPlacemarks(layerLabels);
                    return;
                }

                // The image path is used only when the writer is a DocumentExporter. It passes the
                // last segment of the writer's output path as the resource folder name and moves
                // the image into a directory at that full path.
                var documentExporter = _output as DocumentExporter;
                var features = new List<KmlFeature>();
                string resourceFolderName = string.Empty;
                if (documentExporter != null)
                    resourceFolderName = Path.GetFileName(documentExporter.OutputFile.FullPath);

                string imagePath = await _featureExporter.ExportAsync(
                    featureLayer, _extent, _options, resourceFolderName, features, tracker);
                // An empty image path ends the layer, and any features ExportAsync added to the
                // list are dropped.
                if (string.IsNullOrEmpty(imagePath))
                    return;

                if (documentExporter != null)
                {
                    string resourcesPath = documentExporter.OutputFile.FullPath;
                    if (!Directory.Exists(resourcesPath))
                        Directory.CreateDirectory(resourcesPath);

                    string imageName = Path.GetFileName(imagePath);
                    string targetPath = Path.Combine(resourcesPath, imageName);
                    // File.Move throws if the target file already exists, and ExecuteAsync then
                    // records the layer as failed.
                    File.Move(imagePath, targetPath);
                }

                container.AddPlacemarks(features);
                return;
            }

            if (layer is BasicRasterLayer rasterLayer)
            {
                if (rasterLayer.ConnectionStatus != ConnectionStatus.Connected)
                {
                    Trace.TraceWarning("The layer's data source is not connected.");
                    return;
                }

                // A null result adds nothing, and the layer's folder stays empty.
                List<KmlFeature> overlays = _rasterExporter.ExportLayer(rasterLayer, tracker);
                if (overlays != null)
                    container.AddPlacemarks(overlays);
                return;
            }

            if (dataset is FeatureClass featureClass)
            {
                // A bare feature class has no layer definition, so the field mapping and styles
                // are built with null in its place.
                KmlSchema schema = GeometryConversion.CreateFieldMapping(null, featureClass, _pathResolver);
                _document.Parts.Add(schema);
                _styleBuilder.BuildStyles(null, schema, _options);
                KmlFeatureExporter.PlacemarkSet placemarks = _featureExporter.ExportFeatures(
                    new FeatureClassSource(featureClass), _styleBuilder, schema.Id, tracker);
                container.AddPlacemarks(placemarks.Primary);

                ICollection<StyleSelector> styles = _styleBuilder.StyleMap.Values;
                _document.Fields.AddRange(styles);

                if (_secondaryDocument != null && secondaryContainer != null)
                {
                    _secondaryDocument.Parts.Add(schema);
                    IList<KmlFeature> labels = placemarks.Secondary;
                    if (labels != null && labels.Any())
                    {
                        _secondaryDocument.Fields.AddRange(styles);
                        secondaryContainer.AddPlacemarks(labels);
                    }
                }
                return;
            }

            if (dataset is BasicRasterDataset rasterDataset)
            {
                // Raster datasets follow the same pattern as raster layers, but no connection
                // check is made.
                List<KmlFeature> rasterOverlays = _rasterExporter.ExportDataset(rasterDataset, tracker);
                if (rasterOverlays != null)
                    container.AddPlacemarks(rasterOverlays);
            }
        }

        public void Dispose()
        {
            // Dispose can be called more than once, and it disposes only the two writers.
            if (_disposed)
                return;

            _output?.Dispose();
            _secondaryOutput?.Dispose();

            _disposed = true;
        }
    }
}
