using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SelectionEnvelopeTask : FeatureImporter<EnvelopeOptions>
    {
        private static ICancelTracker cancelTracker;

        public override bool RequiresSpatialReference => false;

        public SelectionEnvelopeTask(EnvelopeOptions options) : base(GeometryType.Polyline, options) { }

        protected override Task ProcessAsync(ICancelTracker tracker)
        {
            long objectID = 0;
            cancelTracker = tracker;

            using (PolygonSetBuilder builder = InstanceHolder268.ebci(OnProgress))
            {
                FeatureQuery query = QueryContextFactory.dski();
                QueryFilterBinder.dskk(query, SelfHolder4532.dvrw(Source));
                QueryFieldsBinder.dsko(query, SelfHolder456.dvsc(Source));
                using (RowCursor rowCursor = CursorFactory.dskq(query, null, ref objectID))
                {
                    Envelope targetEnvelope = GetSelectionEnvelope(SingletonHolder26712.dycu(query));
                    ExtentSettings2 settings = InstanceHolder270.ebcm();
                    SelfHolder480.dvty(settings, InstanceHolder13312.dtgm(SelfHolder4532.dvrw(Source)));
                    InstanceHolder271.ebco(settings, targetEnvelope);
                    InstanceHolder273.ebcs(settings, InstanceHolder272.ebcq(Source));
                    InstanceHolder275.ebcw(settings, InstanceHolder274.ebcu(Source));
                    InstanceHolder276.ebcy(builder, settings);

                    IEnumerable<Polygon> polygons = InstanceHolder26011.dtqg(rowCursor)
                        .Select(feature =>
                        {
                            using (feature)
                            {
                                return GeometryExtensions.GetShape<Polygon>(feature);
                            }
                        })
                        .Where(polygon => !InstanceHolder27611.dtrm(polygon));
                    InstanceHolder277.ebda(builder, polygons);

                    using (RowBuffer rowBuffer = RowBufferFactory.dsik(InstanceHolder278.ebdc(this)))
                    {
                        string name = TableNameResolver.dyxk(InstanceHolder278.ebdc(this));
                        Polyline polyline;
                        while ((polyline = InstanceHolder280.ebdg(builder)) != null)
                        {
                            InstanceHolder279.ebde(0);
                            RowGeometryWriter.eadg(rowBuffer, name, polyline);
                            RowStore.dyxo(InstanceHolder278.ebdc(this), rowBuffer);
                        }
                        return Slot047.colq();
                    }
                }
            }
        }

        private Envelope GetSelectionEnvelope(bool useSelection)
        {
            FeatureSource source = SelfHolder4532.dvrw(Source);
            FeatureClass featureClass = FeatureClassResolver2.drgw(source);
            FeatureClassSource classSource = source as FeatureClassSource;
            if (classSource != null)
            {
                return InstanceHolder27411.dtri(featureClass);
            }
            FeatureLayerSource layerSource = source as FeatureLayerSource;
            if (layerSource == null)
            {
                return null;
            }
            FeatureLayer featureLayer = SingletonHolder00712.drjc(layerSource);
            if (!useSelection)
            {
                return InstanceHolder27411.dtri(featureClass);
            }
            Selection selection = SelfHolder0532.dunc(featureLayer);
            if (selection == null)
            {
                return null;
            }
            SpatialReference spatialReference = InstanceHolder09312.dtdk(featureClass);
            using (RowCursor rowCursor = InstanceHolder25911.dtqe(selection, null, false))
            {
                double xMin = double.MaxValue;
                double yMin = double.MaxValue;
                double xMax = double.MinValue;
                double yMax = double.MinValue;
                string name = TableNameResolver.dyxk(featureClass);
                FieldIndexFinder.dsii(featureClass, name);
                using (IEnumerator<ArcGIS.Core.Data.Feature> enumerator = InstanceHolder26011.dtqg(rowCursor).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        using (ArcGIS.Core.Data.Feature feature = enumerator.Current)
                        {
                            Geometry geometry = InstanceHolder27111.dtrc(feature);
                            if (!InstanceHolder27611.dtrm(geometry))
                            {
                                Envelope envelope = InstanceHolder27711.dtro(geometry);
                                if (!SingletonHolder12212.dxro(envelope))
                                {
                                    if (InstanceHolder28011.dtru(envelope) < xMin)
                                    {
                                        xMin = InstanceHolder28011.dtru(envelope);
                                    }
                                    if (InstanceHolder28111.dtrw(envelope) < yMin)
                                    {
                                        yMin = InstanceHolder28111.dtrw(envelope);
                                    }
                                    if (xMax < InstanceHolder27811.dtrq(envelope))
                                    {
                                        xMax = InstanceHolder27811.dtrq(envelope);
                                    }
                                    if (yMax < InstanceHolder27911.dtrs(envelope))
                                    {
                                        yMax = InstanceHolder27911.dtrs(envelope);
                                    }
                                }
                            }
                        }
                    }
                }
                return InstanceHolder28311.dtsa(xMin, yMin, xMax, yMax, spatialReference);
            }
        }

        private static bool OnProgress(int step)
        {
            CancelTrackerCheck.dshc(cancelTracker);
            return true;
        }
    }
}
