/*
 * Turns the polygon shapes read from a feature source into polylines and writes each one as a new
 * row of the output feature class. ProcessAsync opens a cursor over the source and gets a bounding
 * envelope from GetSelectionEnvelope. It fills a settings object from that envelope and from the
 * source, gives the settings and the polygons to a builder, then drains the builder one polyline
 * at a time. The builder receives the static OnProgress callback, which reads the tracker that
 * ProcessAsync keeps in a shared static field. All work runs synchronously, and the returned task
 * is already complete.
 */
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
        /// <summary>
        /// Static so that the static OnProgress callback can reach it. It is shared by every
        /// instance and holds the tracker of the latest ProcessAsync call.
        /// </summary>
        private static ICancelTracker cancelTracker;

        public override bool RequiresSpatialReference => false;

        /// <summary>
        /// Tells the base that the output geometry type is polyline, which matches the polylines
        /// written by ProcessAsync.
        /// </summary>
        public SelectionEnvelopeTask(EnvelopeOptions options) : base(GeometryType.Polyline, options) { }

        protected override Task ProcessAsync(ICancelTracker tracker)
        {
            long objectID = 0;
            // Must be set before the builder is created with OnProgress, because that callback
            // checks this field.
            cancelTracker = tracker;

            using (PolygonSetBuilder builder = InstanceHolder268.ebci(OnProgress))
            {
                FeatureQuery query = new FeatureQuery();
                query.Source = SelfHolder4532.dvrw(Source);
                query.UseSelection = SelfHolder456.dvsc(Source);
                using (RowCursor rowCursor = query.OpenCursor(null, out objectID))
                {
                    // The query's bool result is passed as useSelection. The envelope can be null
                    // for a source that is neither a feature class source nor a feature layer
                    // source, or when a layer has no selection.
                    Envelope targetEnvelope = GetSelectionEnvelope(SingletonHolder26712.dycu(query));
                    ExtentSettings2 settings = InstanceHolder270.ebcm();
                    SelfHolder480.dvty(settings, InstanceHolder13312.dtgm(SelfHolder4532.dvrw(Source)));
                    InstanceHolder271.ebco(settings, targetEnvelope);
                    InstanceHolder273.ebcs(settings, InstanceHolder272.ebcq(Source));
                    InstanceHolder275.ebcw(settings, InstanceHolder274.ebcu(Source));
                    InstanceHolder276.ebcy(builder, settings);

                    // The sequence is lazy: no feature is read, cast to Polygon or disposed until
                    // it is enumerated, so it must be enumerated while rowCursor is still open.
                    // Shapes for which dtrm returns true are dropped.
                    IEnumerable<Polygon> polygons = InstanceHolder26011.AsFeatures(rowCursor)
                        .Select(feature =>
                        {
                            using (feature)
                            {
                                return (Polygon)feature.GetShape();
                            }
                        })
                        .Where(polygon => !InstanceHolder27611.dtrm(polygon));
                    InstanceHolder277.ebda(builder, polygons);

                    // One row buffer serves every output row. Only its shape field is overwritten
                    // before each CreateRow, and each created row is disposed at once.
                    using (RowBuffer rowBuffer = InstanceHolder278.ebdc(this).CreateRowBuffer())
                    {
                        string name = InstanceHolder278.ebdc(this).GetDefinition().GetShapeField();
                        Polyline polyline;
                        // Pulls polylines from the builder until it returns null.
                        while ((polyline = InstanceHolder280.ebdg(builder)) != null)
                        {
                            InstanceHolder279.ebde(0);
                            rowBuffer[name] = polyline;
                            InstanceHolder278.ebdc(this).CreateRow(rowBuffer).Dispose();
                        }
                        return Slot047.GetCompletedTask();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the whole feature class extent for a class source, or for a layer used without
        /// its selection. It returns null for any other source type or a missing selection.
        /// Otherwise it returns the combined bounds of the selected features' envelopes, skipping
        /// shapes that dtrm flags and envelopes that are empty.
        /// </summary>
        private Envelope GetSelectionEnvelope(bool useSelection)
        {
            FeatureSource source = SelfHolder4532.dvrw(Source);
            FeatureClass featureClass = FeatureClassResolver2.Resolve(source);
            FeatureClassSource classSource = source as FeatureClassSource;
            if (classSource != null)
            {
                return InstanceHolder27411.GetExtent(featureClass);
            }
            FeatureLayerSource layerSource = source as FeatureLayerSource;
            if (layerSource == null)
            {
                return null;
            }
            FeatureLayer featureLayer = SingletonHolder00712.FindLayer(layerSource);
            if (!useSelection)
            {
                return InstanceHolder27411.GetExtent(featureClass);
            }
            Selection selection = SelfHolder0532.GetSelection(featureLayer);
            if (selection == null)
            {
                return null;
            }
            SpatialReference spatialReference = InstanceHolder09312.dtdk(featureClass);
            using (RowCursor rowCursor = InstanceHolder25911.Search(selection, null, false))
            {
                // The bounds start inverted so the first counted envelope replaces all four. If no
                // feature counts, double.MaxValue and double.MinValue reach CreateEnvelope
                // unchanged.
                double xMin = double.MaxValue;
                double yMin = double.MaxValue;
                double xMax = double.MinValue;
                double yMax = double.MinValue;
                string name = featureClass.GetDefinition().GetShapeField();
                FieldIndexFinder.FindField(featureClass, name);
                using (IEnumerator<ArcGIS.Core.Data.Feature> enumerator = InstanceHolder26011.AsFeatures(rowCursor).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        using (ArcGIS.Core.Data.Feature feature = enumerator.Current)
                        {
                            Geometry geometry = InstanceHolder27111.GetShape(feature);
                            if (!InstanceHolder27611.dtrm(geometry))
                            {
                                Envelope envelope = InstanceHolder27711.dtro(geometry);
                                if (!SingletonHolder12212.IsEmptyGeometry(envelope))
                                {
                                    // Each envelope can only widen the running bounds. For
                                    // example, x minimums of 0 then 1 leave xMin at 0, and x
                                    // maximums of 2 then 4 leave xMax at 4.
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
                // The envelope uses the feature class's spatial reference, which was read before
                // the cursor was opened.
                return InstanceHolder28311.CreateEnvelope(xMin, yMin, xMax, yMax, spatialReference);
            }
        }

        /// <summary>
        /// Passed as the builder's progress callback, and the step argument is not used. It checks
        /// the shared tracker and returns true whenever that check does not throw.
        /// </summary>
        private static bool OnProgress(int step)
        {
            CancelTrackerCheck.ThrowIfCancelled(cancelTracker);
            return true;
        }
    }
}
