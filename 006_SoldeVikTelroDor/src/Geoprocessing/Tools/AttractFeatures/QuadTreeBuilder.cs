/*
 * Collects one tree item per shape, holding the shape's extent and object ID, in a list obtained
 * at construction. It then builds a NodeList bounded by a separate extent and inserts every
 * collected item. AddQuadItems must come first, and CreateTree does not clear the list, so a
 * second call inserts all items again.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures
{

    public class QuadTreeBuilder
    {
        private List<SegmentNode> quadItems;
        public QuadTreeBuilder()
        {
            quadItems = SingletonHolder0422.rsp();
        }
        public void AddQuadItems(string shapeJSON, int objectID)
        {
            var extent = SingletonHolder116.ovl(shapeJSON);                                   // get extent
            List<SegmentNode> items = quadItems;
            SegmentNode item = SingletonHolder0432.rsr();
            SingletonHolder0442.rst(item, EnvelopeConverter.rmk(extent));                    // geometry extent
            SingletonHolder0452.rsv(item, objectID);                                           // ID
            SingletonHolder0462.rsx(items, item);
        }
        public NodeList<SegmentNode> CreateTree(string extentJSON)
        {
            var extentPolygon = SingletonHolder116.ovl(extentJSON);                     // from json
            Envelope extent = extentPolygon;
            // The tree is bounded by the parsed extent, with a second argument derived from that
            // envelope's size.
            var tree = SingletonHolder0472.rsz(EnvelopeConverter.rmk(extent), ToleranceCalculator2.ntm(EnvelopeSizeCalculator.nra(extent)));
            var enumerator = SingletonHolder0482.rtb(quadItems);
            // The finally block disposes the enumerator even when an insertion throws, as foreach
            // would.
            try
            {
                while (enumerator.MoveNext())
                {
                    SegmentNode quad = SingletonHolder0492.rtd(ref enumerator);
                    SingletonHolder0502.rtf(tree, quad);
                }
            }
            finally
            {
                ((IDisposable)(enumerator)).Dispose();
            }
            return tree;
        }
    }
}
