/*
 * Looks up datum and projection transformations between two spatial references, preferring those
 * listed in the active map view's datum transform settings. GetMapTransforms and
 * FindProjectionTransform both read that CIMDatumTransform array from the current map view. Each
 * then matches every entry's input and output against the two references, in either direction.
 * Forward matches are used as they are, while reverse matches are flipped, either as a
 * Reverse-direction DirectedTransform or through InstanceHolder4859.duho. When nothing matches,
 * FindProjectionTransform falls back to the first candidate of its own list, and GetName gives a
 * display name for any transformation kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

internal static class DatumTransforms
{
    /// <summary>
    /// Returns false when either reference is null; otherwise it is true exactly when
    /// InstanceHolder28511.dtse(a, b, false) is false.
    /// </summary>
    public static bool IsTransformNeeded(SpatialReference? a, SpatialReference? b)
    {
        return a != null && b != null && (!InstanceHolder28511.dtse(a, b, false));
    }

    /// <summary>
    /// Returns the first entry of the list from InstanceHolder46411.dufy, or null when
    /// NeedsTransformation is false, the list is null, or duga yields zero for it.
    /// </summary>
    public static DirectedTransform? GetFirstTransform(SpatialReference? a, SpatialReference? b)
    {
        var d = InstanceHolder46311.NeedsTransformation(a, b);
        if (d)
        {
            List<DirectedTransform>? c = InstanceHolder46411.dufy(a, b);
            if (c != null && InstanceHolder46511.duga(c) != 0)
            {
                return System.Linq.Enumerable.FirstOrDefault(c);
            }
        }

        return null;
    }

    /// <summary>
    /// The returned list is never null; it stays empty when there is no map view or no datum
    /// transform array.
    /// </summary>
    internal static List<DirectedTransform> GetMapTransforms(SpatialReference? a, SpatialReference? b)
    {
        int d;
        List<DirectedTransform> e;
        SpatialReference k;
        SpatialReference l;
        DirectedTransform? m;
        // c and d hold the dugc values of source and target, and each map entry's endpoints are
        // compared by their dugc values against these, not against the references themselves.
        var c = InstanceHolder46611.dugc(a);
        d = InstanceHolder46611.dugc(b);
        e = InstanceHolder46711.duge();
        SingletonHolder1355.Debug("", Array.Empty<object>());
        MapView? u = SingletonHolder1075.cnob();
        CIMDatumTransform[]? f = (u != null && SingletonHolder1085.cnod(u) is { } w && InstanceHolder46810.dugg(w) is { } y ? InstanceHolder46910.dugi(y) : null);
        if (f == null)
        {
            return e;
        }

        var g = f;
        for (var h = 0; h < g.Length; h++)
        {
            DatumTransformation? i = InstanceHolder47010.dugk(g[h]);
            k = InstanceHolder47110.dugm(i);
            l = InstanceHolder47210.dugo(i);
            m = null;
            // An entry running from a to b is kept as Forward. An entry from b to a is kept as
            // Reverse, so callers still go from a to b. Entries matching neither way are skipped.
            if (InstanceHolder46611.dugc(k) == c && InstanceHolder46611.dugc(l) == d)
            {
                m = InstanceHolder47310.dugq(i, esriTransformDirection.esriTransformForward);
            }
            else if (InstanceHolder46611.dugc(k) == d && InstanceHolder46611.dugc(l) == c)
            {
                m = InstanceHolder47310.dugq(i, esriTransformDirection.esriTransformReverse);
            }

            if (m != null)
            {
                InstanceHolder47410.dugs(e, m);
            }
        }

        SingletonHolder1355.Debug("", Array.Empty<object>());
        return e;
    }

    /// <summary>
    /// Composite transformations yield their parts' names passed to Slot087.coos with an empty
    /// string as first argument; a kind not handled below yields an empty string.
    /// </summary>
    public static string GetName(this DatumTransformation a)
    {
        if (a is GeographicTransformation b)
        {
            return InstanceHolder47510.dugu(b);
        }

        if (a is CompositeGeographicTransformation c)
        {
            var n = "";
            return Slot087.coos(n, InstanceHolder47610.dugw(c).Select((GeographicTransformation k) => InstanceHolder47510.dugu(k)));
        }

        if (a is HVDatumTransformation d)
        {
            return InstanceHolder47710.dugy(d);
        }

        if (a is CompositeHVDatumTransformation e)
        {
            var n = "";
            return Slot087.coos(n, InstanceHolder47810.duha(e).Select((HVDatumTransformation p) => InstanceHolder47710.dugy(p)));
        }

        return "";
    }

    /// <summary>
    /// Returns null when b is null or when SingletonHolder2225.cnwx is false for the two dtao
    /// values; the optional envelope c is used only by duhc.
    /// </summary>
    public static ProjectionTransformation? FindProjectionTransform(SpatialReference? a, SpatialReference? b,
        Envelope? c = null)
    {
        List<ProjectionTransformation> f;
        var g = false;
        ProjectionTransformation? d = null;
        if (b != null)
        {
            var x = SingletonHolder2225.cnwx(InstanceHolder05613.dtao(b), InstanceHolder05613.dtao(a));
            if (x)
            {
                var r = false;
                // f holds every candidate and is the fallback pool if no map entry is picked.
                f = InstanceHolder47910.duhc(a, b, c, -1, false);
                try
                {
                    if (SingletonHolder3005.cocx() != null)
                    {
                        var h = SingletonHolder1075.cnob();
                        if (h != null)
                        {
                            CIMDatumTransform[]? id = (SingletonHolder1085.cnod(h) is { } ds && InstanceHolder46810.dugg(ds) is { } fe
                                ? InstanceHolder46910.dugi(fe)
                                : null);
                            if (id == null)
                            {
                                id = Array.Empty<CIMDatumTransform>();
                            }

                            // Candidates are keyed by name so a map entry can be looked up by its
                            // own name. If two candidates share a name, ToDictionary throws, the
                            // empty catch swallows it, r stays false, and the first candidate is
                            // used.
                            Dictionary<string, ProjectionTransformation> j = f.ToDictionary(
                                (ProjectionTransformation m2) => InstanceHolder48210.duhi(InstanceHolder4898.duhw(m2)),
                                (ProjectionTransformation m2) => m2);
                            // The first map entry matching in either direction wins, and break
                            // stops the scan there.
                            for (var k = 0; k < id.Length; k++)
                            {
                                CIMDatumTransform l = id[k];
                                if (InstanceHolder28511.dtse(InstanceHolder47110.dugm(InstanceHolder47010.dugk(l)), InstanceHolder48110.duhg(a), false) &&
                                    InstanceHolder28511.dtse(InstanceHolder47210.dugo(InstanceHolder47010.dugk(l)), InstanceHolder48110.duhg(b), false))
                                {
                                    var n = InstanceHolder48210.duhi(InstanceHolder47010.dugk(l));
                                    // When InstanceHolder48310.duhk returns false for that name, d
                                    // is built instead by duhm from a, b and the map entry.
                                    if (!InstanceHolder48310.duhk(j, n, ref d))
                                    {
                                        d = InstanceHolder4849.duhm(a, b, InstanceHolder47010.dugk(l));
                                    }

                                    r = true;
                                    break;
                                }

                                // Reverse case: the entry's output matches a and its input matches
                                // b. The entry passed through duho is then used, both for the name
                                // lookup and for duhm.
                                if (InstanceHolder28511.dtse(InstanceHolder47210.dugo(InstanceHolder47010.dugk(l)), InstanceHolder48110.duhg(a), false) &&
                                    InstanceHolder28511.dtse(InstanceHolder47110.dugm(InstanceHolder47010.dugk(l)), InstanceHolder48110.duhg(b), false))
                                {
                                    var m = InstanceHolder4859.duho(InstanceHolder47010.dugk(l));
                                    var n = InstanceHolder48210.duhi(m);
                                    if (!InstanceHolder48310.duhk(j, n, ref d))
                                    {
                                        d = InstanceHolder4849.duhm(a, b, m);
                                    }

                                    r = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // r is false when cocx or the map view is null, when no entry matched, or after an
                // exception; only then is d replaced.
                if (!r)
                {
                    g = true;
                }

                if (g)
                {
                    // With an empty candidate list, d ends up null.
                    d = InstanceHolder4869.duhq(f) > 0 ? InstanceHolder4878.duhs(f, 0) : null;
                }
            }
        }

        return d;
    }

    /// <summary>
    /// Pairs a transformation with the direction it must run in, as GetMapTransforms builds one for
    /// each matching map entry.
    /// </summary>
    public class DirectedTransform
    {
        private readonly DatumTransformation _transformation;
        private readonly esriTransformDirection _direction;

        public DirectedTransform(DatumTransformation a, esriTransformDirection b)
        {
            _transformation = a;
            _direction = b;
        }

        public DatumTransformation? Transformation
        {
            get { return _transformation; }
        }

        public esriTransformDirection Direction
        {
            get { return _direction; }
        }
    }
}
