/*
 * Creates KML exporters for feature and raster layers that all write into one shared output
 * context. The constructor builds that context from the output path and the label settings, and
 * decodes the optional boundary geometry once. PrepareFeatures and PrepareRaster read a layer's
 * CIM definition when one is present. They take style, altitude and time settings from that
 * definition where the options allow it, and otherwise keep the global settings held by this
 * instance. Save acts on the same context that every exporter was given.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.DDL;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using log4net;
using Microsoft.Win32;
using System;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    public class ExportToKML
    {
        /// <summary>
        /// These settings objects are built once from the options passed in and reused by every
        /// exporter this instance creates; _labelOptions may be null, which turns off all label
        /// handling.
        /// </summary>
        readonly LabelSettings _labelOptions;
        readonly AltitudeSettings _altitudeOptions;
        readonly TimeSettings _timeOptions;

        /// <summary>
        /// The one output context shared by every feature and raster exporter and by Save.
        /// </summary>
        readonly ItemSource _kmlContext;
        /// <summary>
        /// Null when no WKB bytes were supplied; otherwise it is handed unchanged to each raster
        /// exporter.
        /// </summary>
        readonly Geometry _boundaries;
        public ExportToKML(string path, LabelOptions labelOptions, AltitudeOptions altitudeOptions, TimeOptions timeOptions, byte[] boundaries)
        {
            _labelOptions = SingletonHolder337.pml(labelOptions);
            _altitudeOptions = SingletonHolder338.pmn(altitudeOptions);
            _timeOptions = SingletonHolder339.pmp(timeOptions);

            // The second argument is true only when label options exist and their location is
            // FILE; null label options give false.
            _kmlContext = SingletonHolder341.pmt(path, _labelOptions == null ? false : SingletonHolder340.pmr(_labelOptions) == KmlLabelPointsLocation.FILE);

            SingletonHolder343.pmx(SingletonHolder342.pmv(_kmlContext), "");
            _boundaries = boundaries == null ? null : GeometryWkbExtensions.FromWkb<Geometry>(boundaries, aso.ofz());
        }

        public FeatureExporter PrepareFeatures(FeatureLayerExportInfo exportInfo, object search)
        {
            string layerDefinition = SingletonHolder344.pmz(exportInfo);
            // A null definition skips parsing, and the as cast also yields null when the
            // definition is not a feature layer; style, label and altitude steps then fall back to
            // defaults or the global options.
            CIMFeatureLayer featureLayer = layerDefinition == null ? null : SingletonHolder345.pnb(layerDefinition, null) as CIMFeatureLayer;

            StyleSettings style = null;
            if (featureLayer != null)
            {
                // Style is built only from a feature layer definition; without one, a null style
                // reaches the exporter.
                style = SingletonHolder346.pnd();
                SingletonHolder348.pnh(style, SingletonHolder347.pnf(featureLayer));
                SingletonHolder350.pnl(style, SingletonHolder349.pnj(featureLayer));
                SingletonHolder352.pnp(style, SingletonHolder351.pnn(featureLayer));
                SingletonHolder354.pnt(style, SingletonHolder353.pnr(featureLayer));
                SingletonHolder356.pnx(style, SingletonHolder355.pnv(featureLayer));
            }

            if (_labelOptions != null)
            {
                // These calls run on every call with the shared _labelOptions object, not a
                // per-layer copy, passing false or null when there is no feature layer, so each
                // call supplies values for the current layer only.
                SingletonHolder358.pob(_labelOptions, featureLayer != null && SingletonHolder357.pnz(featureLayer));
                SingletonHolder360.pof(_labelOptions, featureLayer != null ? SingletonHolder359.pod(featureLayer) : null);
                SingletonHolder363.pol(_labelOptions, featureLayer != null ? SingletonHolder362.poj(SingletonHolder361.poh(featureLayer)) : null);
                SingletonHolder365.pop(_labelOptions, featureLayer != null ? SingletonHolder364.pon(SingletonHolder361.poh(featureLayer)) : null);
            }

            // Layer altitude is used only when the global type is LAYER and a layer definition was
            // found; for example, LAYER with no definition keeps _altitudeOptions.
            AltitudeSettings altitude = SingletonHolder366.por(_altitudeOptions) != KmlAltitudeType.LAYER || featureLayer == null
                ? _altitudeOptions
                : SingletonHolder367.pot(featureLayer);
            // TIME_BY_LAYER takes time settings from the layer definition; any other time type
            // keeps the global _timeOptions.
            TimeSettings time = SingletonHolder368.pov(_timeOptions) == KmlTimeType.TIME_BY_LAYER
                ? SingletonHolder369.pox(featureLayer)
                : _timeOptions;
            // Parsing ignores case, so "polygon" gives Polygon; a null or unrecognised name gives
            // Unknown instead of throwing.
            ArcGIS.Core.Geometry.GeometryType geometryType = Enum.TryParse(SingletonHolder370.poz(exportInfo), true, out ArcGIS.Core.Geometry.GeometryType parsedType)
                ? parsedType
                : ArcGIS.Core.Geometry.GeometryType.Unknown;

            // Casting search to dynamic makes the FeatureExporter constructor overload be chosen
            // at run time from the actual type of search.
            return new FeatureExporter(SingletonHolder373.ppf(exportInfo), SingletonHolder374.pph(exportInfo), geometryType, _kmlContext, style, _labelOptions, altitude, time, (dynamic)search);
        }

        public RasterExporter PrepareRaster(RasterLayerExportInfo exportInfo)
        {
            string layerDefinition = SingletonHolder376.ppl(exportInfo);
            // Same lookup as for features, but the cast keeps only raster layer definitions.
            CIMRasterLayer rasterLayer = layerDefinition == null ? null : SingletonHolder345.pnb(layerDefinition, null) as CIMRasterLayer;

            // Same altitude rule as in PrepareFeatures.
            AltitudeSettings altitude = SingletonHolder366.por(_altitudeOptions) != KmlAltitudeType.LAYER || rasterLayer == null
                ? _altitudeOptions
                : SingletonHolder367.pot(rasterLayer);
            // One of two fixed format strings is picked by comparing a value from exportInfo with
            // a third fixed string.
            string outputFormat = StringEqualityChecker.ngt(SingletonHolder377.ppn(exportInfo), StringDecoder.Decode("", 58623))
                ? StringDecoder.Decode("", 59702)
                : StringDecoder.Decode("", 58732);
            MapGrid grid = SingletonHolder381.ppv(SingletonHolder378.ppp(exportInfo), SingletonHolder379.ppr(exportInfo), SingletonHolder116.ovl(SingletonHolder380.ppt(exportInfo)));

            // _boundaries, possibly null, goes to every raster exporter made by this instance.
            return SingletonHolder383.ppz(SingletonHolder382.ppx(exportInfo), _kmlContext, altitude, outputFormat, grid, _boundaries);
        }

        public void Save()
        {
            SingletonHolder384.pqb(_kmlContext);
        }
    }
}
