/*
 * Rebuilds points, point arrays, polygons, multi-part polylines, an int array and a float matrix
 * record from a BinaryReader. Each reader consumes the stream in a fixed field order, so calls
 * must match how the data was written. Most part-based readers first get an int array of per-part
 * values from fsj.yfy and return null when it yields null. They then read one block per value and
 * append it to a newly created geometry. EnsureAvailable is the shared guard that rejects
 * impossible counts before arrays are allocated.
 */
using System.IO;
using System.Linq;
using SoldeVik.Algorithms.Core.Objects;

namespace SoldeVik.TelroDor.Internal;

internal static class BinaryReaderExtensions
{
    /// <summary>
    /// The two values are read in sequence, and the first one read becomes wyk's first argument.
    /// </summary>
    internal static Point ReadPair(this BinaryReader b) => SingletonHolder2014.wyk(SingletonHolder2744.xea(b), SingletonHolder2744.xea(b));

    internal static Point[][] ReadJaggedZfArray(this BinaryReader b)
    {
        int[] k;
        // Each per-part value becomes one inner array via ReadBlock, in stream order; a null value
        // array yields null rather than an empty array.
        return (k = fsj.yfy(b)) != null
            ? k.Select(new ReaderContext { Reader = b }.ReadBlock).ToArray()
            : null;
    }

    internal static PolygonShape ReadIndexedTable(this BinaryReader b)
    {
        int[] v;
        int x, y;
        if ((v = fsj.yfy(b)) == null) return null;
        PolygonShape p = SingletonHolder2034.wyo();
        for (x = 0; x < v.Length; x++)
        {
            y = v[x];
            // Each stored value is used directly as the block length, unlike the polyline readers,
            // which pass it through xdu first.
            fsl.ygc(p, ReadPoints(b, y));
        }
        return p;
    }

    internal static PolylineGeometry ReadZgWithIndices(this BinaryReader b)
    {
        int[] v;
        int x, y;
        if ((v = fsj.yfy(b)) == null) return null;
        PolylineGeometry p = SingletonHolder2064.wyu();
        for (x = 0; x < v.Length; x++)
        {
            y = SingletonHolder2714.xdu(v[x]);
            Point[] ex = ReadPoints(b, y);
            // The block goes through yge over its whole range, 0 to y, before it is added to the
            // polyline.
            fsm.yge(ex, 0, y);
            fsn.ygg(p, ex);
        }
        return p;
    }

    internal static PolylineGeometry ReadSingleZg(this BinaryReader b)
    {
        int k = (int)SingletonHolder2774.ReadInt64(b);
        if (k != 0) return fso.ygi(ReadPoints(b, k));
        return null;
    }

    internal static PolylineGeometry ReadZgFromValues(this BinaryReader b)
    {
        int[] v;
        int x, y;
        if ((v = fsj.yfy(b)) == null) return null;
        PolylineGeometry p = SingletonHolder2064.wyu();
        for (x = 0; x < v.Length; x++)
        {
            y = SingletonHolder2714.xdu(v[x]);
            fsn.ygg(p, ReadPoints(b, y));
        }
        return p;
    }

    internal static PolylineGeometry ReadFlaggedZg(this BinaryReader b)
    {
        int[] v;
        int x, y, cx;
        PolylineGeometry p;
        Part[] ex;
        Point by, lhs, mid, add;
        bool cy, cz, da;
        double dz, ea;
        long eb;
        Presence id2;
        if ((v = fsj.yfy(b)) == null) return null;
        p = SingletonHolder2064.wyu();
        for (x = 0; x < v.Length; x++)
        {
            y = SingletonHolder2714.xdu(v[x]);
            EnsureAvailable(b, y);
            ex = new Part[y];
            by = fsp.ygk(b);
            // by is the running start point, so each segment begins where the previous one ended.
            for (cx = 0; cx < y; cx++)
            {
                eb = SingletonHolder2774.ReadInt64(b);
                // Bit 0 picks a straight segment (clear) or the other kind (set); bit 1 matters
                // only when bit 0 is set, where it gives Presence. Example: flag 3 gives the
                // second kind with Present, and flag 2 gives a straight segment.
                cy = (eb & 0x01) == 0x01;
                cz = (eb & 0x02) == 0x02;
                // A part with exactly one segment stores only a single value after its start
                // point, instead of two points plus a value.
                da = y == 1;
                if (!cy)
                {
                    add = fsp.ygk(b);
                    ex[cx] = fsr.ygo(by, add);
                    by = add;
                }
                else
                {
                    id2 = cz ? Presence.Present : Presence.Absent;
                    if (da)
                    {
                        dz = SingletonHolder2744.xea(b);
                        ex[cx] = fsq.ygm(by, dz, id2);
                    }
                    else
                    {
                        // The stream order is lhs, mid, value; lhs becomes the start point of the
                        // next segment.
                        lhs = fsp.ygk(b);
                        mid = fsp.ygk(b);
                        ea = SingletonHolder2744.xea(b);
                        ex[cx] = SingletonHolder2184.wzs(by, lhs, mid, id2, ea);
                        by = lhs;
                    }
                }
            }
            // A part is added only after all of its segments have been read.
            SingletonHolder2074.wyw(p, ex);
        }
        return p;
    }

    internal static int[] ReadIntArray(this BinaryReader b)
    {
        int k, v;
        int[] p;
        // A zero count gives null, not an empty array; a negative count reaches EnsureAvailable
        // and throws.
        if ((k = (int)SingletonHolder2774.ReadInt64(b)) == 0) return null;
        EnsureAvailable(b, k);
        p = new int[k];
        for (v = 0; v < k; v++) p[v] = (int)SingletonHolder2774.ReadInt64(b);
        return p;
    }

    static Point[] ReadPoints(this BinaryReader b, int k)
    {
        int v;
        EnsureAvailable(b, k);
        Point[] p = new Point[k];
        for (v = 0; v < k; v++) p[v] = fsp.ygk(b);
        return p;
    }

    public static RasterTile ReadMatrixRecord(this BinaryReader b)
    {
        int p, v, x;
        float[,] y;
        // The header holds four values in the order k, p, v, x; p is the row count and k the
        // column count of the matrix.
        int k = SingletonHolder0952.rwr(b);
        p = SingletonHolder0952.rwr(b);
        v = SingletonHolder0952.rwr(b);
        x = SingletonHolder0952.rwr(b);
        EnsureAvailable(b, p);
        EnsureAvailable(b, k);
        // The product is taken as long so that large dimensions, such as 50000 by 50000 =
        // 2,500,000,000, do not wrap past int.MaxValue before the check.
        EnsureAvailable(b, (long)p * k);
        y = new float[p, k];
        for (int row = 0; row < p; row++)
        {
            // The matrix is filled row by row, so the stream holds all k values of row 0 before
            // row 1.
            for (int col = 0; col < k; col++) fog.xxu(y, row, col, fof.xxs(b));
        }
        RasterTile @in = foh.xxw();
        foi.xxy(@in, k);
        foj.xya(@in, p);
        fok.xyc(@in, v);
        fol.xye(@in, x);
        fom.xyg(@in, y);
        return @in;
    }

    static void EnsureAvailable(BinaryReader b, long count)
    {
        // An element count is compared with the remaining bytes, so this rejects only counts that
        // could not fit even at one byte each; for example, count 10 with 4 bytes left throws.
        // Non-seekable streams get only the negative check.
        if (count < 0 || (b.BaseStream.CanSeek && count > b.BaseStream.Length - b.BaseStream.Position))
            throw new InvalidDataException("Stored count does not match the remaining data.");
    }

    /// <summary>
    /// Holds the reader so that ReadBlock can be passed as a method group to Select.
    /// </summary>
    internal sealed class ReaderContext
    {
        public BinaryReader Reader;

        internal Point[] ReadBlock(int b) => ReadPoints(Reader, b);
    }
}
