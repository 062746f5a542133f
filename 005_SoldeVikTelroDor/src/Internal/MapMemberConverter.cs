/*
 * Converts ArcGIS Pro map members into the program's IFeatureItem wrappers. ConvertMapMembers
 * dispatches each member by runtime type to one of the GetMapMembers overloads. A member with no
 * matching wrapper yields null and is dropped. The layerOnly flag matters only for composite
 * layers. The result is always an array, and it is empty when members is null.
 */
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MapMemberConverter
    {
        internal static IFeatureItem[] ConvertMapMembers(IEnumerable<MapMember> members, bool layerOnly = true)
        {
            IEnumerable<IFeatureItem> ms = Enumerable.Empty<IFeatureItem>();
            if (members != null)
            {
                // Union with the empty start sequence also drops items that compare equal under
                // the wrappers' default equality, so duplicates appear once.
                ms = ms.Union (members.Select(m => GetMapMembers(m, layerOnly))
                    .Where(m => m != null));
            }
            return ms.ToArray ();
        }

        private static IFeatureItem GetMapMembers(MapMember member, bool layerOnly)
        {
            IFeatureItem ret;
            // The first matching type wins. Any member outside these seven kinds returns null,
            // which ConvertMapMembers filters out.
            if (member is BasicFeatureLayer bfl)
                ret = GetMapMembers(bfl);
            else if (member is BasicRasterLayer rl)
                ret = GetMapMembers(rl);
            else if (member is CompositeLayer cl)
                ret = GetMapMembers(cl, layerOnly);
            else if (member is KMLLayer kml)
                ret = GetMapMembers(kml);
            else if (member is NetworkDatasetLayer nl)
                ret = GetMapMembers(nl);
            else if (member is SurfaceLayer sl)
                ret=GetMapMembers(sl);
            else if (member is StandaloneTable st)
                ret=  GetMapMembers(st);
            else
                ret = null;

            return ret;
        }

        private static IFeatureItem GetMapMembers(BasicFeatureLayer f)
        {
            IFeatureItem ret;
            // Only these three feature layer kinds get wrappers. Any other BasicFeatureLayer
            // subclass returns null.
            if (f is FeatureLayer fl)
                ret =  new TFeatureLayer(fl);
            else if (f is AnnotationLayer al)
                ret = new TAnnotationLayer(al);
            else if (f is DimensionLayer dl)
                ret =  new TDimensionLayer(dl);
            else
                ret = null;

            return ret;
        }

        private static IFeatureItem GetMapMembers(BasicRasterLayer brl)
        {
            // The variable is typed as BasicRasterLayerItem, so TRasterLayer must derive from it.
            // Raster layers other than RasterLayer stay null.
            BasicRasterLayerItem ret = null;

            if (brl is RasterLayer rl)
                ret = new TRasterLayer(rl);

            return ret;
        }

        private static IFeatureItem GetMapMembers(CompositeLayer c, bool layerOnly)
        {
            // Group layers are checked first and wrapped the same way whatever layerOnly is; the
            // flag is handed on to the wrapper.
            if (c is GroupLayer gl)
                return new TCompositeLayer(gl, layerOnly);

            // For example, a MosaicLayer with layerOnly true falls through to a generic
            // TCompositeLayer, but with layerOnly false it becomes a TMosaicLayer.
            if (!layerOnly)
            {
                if (c is TopologyLayer tl)
                    return  new TopologyLayerItem(tl);
                if (c is MosaicLayer ml)
                    return  new TMosaicLayer(ml);
            }

            // This is the fallback for every other composite layer, and for topology and mosaic
            // layers when layerOnly is set.
            return new TCompositeLayer(c, layerOnly);
        }

        private static IFeatureItem GetMapMembers(KMLLayer k)
        {
            return new TKMLLayer(k);
        }
        private static IFeatureItem GetMapMembers(NetworkDatasetLayer n)
        {
            return new TNetworkDatasetLayer(n);
        }
        private static IFeatureItem GetMapMembers(SurfaceLayer s)
        {
            return new TSurfaceLayer(s);
        }
        private static IFeatureItem GetMapMembers(StandaloneTable s)
        {
            return new TStandaloneTable(s);
        }
    }
}
