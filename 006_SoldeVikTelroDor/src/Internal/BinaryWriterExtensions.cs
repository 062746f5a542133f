/*
 * Extension methods that write a long array, a geometry and an envelope to a BinaryWriter. Each
 * checks the writer for null first, then hands every value to helper writers.
 */
using ArcGIS.Core.Geometry;
using System;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
	internal static class BinaryWriterExtensions
	{
		public static void WriteLongArray(this BinaryWriter b, long[] k)
		{
			if (b == null)
			{
				throw new ArgumentNullException("b");
			}
			// Elements go out one by one in index order, and no count is written here, so a reader
			// must know the length.
			for (int p = 0; p < k.Length; p++)
			{
				SingletonHolder1924.wxs(b, k[p]);
			}
		}

		public static void WriteGeometry(this BinaryWriter b, Geometry k)
		{
			if (b == null)
			{
				throw new ArgumentNullException("b");
			}
			if (k == null)
			{
				throw new ArgumentNullException("geom");
			}
			SingletonHolder1944.wxw(SingletonHolder1934.wxu(k), b);
		}

		public static void WriteEnvelope(this BinaryWriter b, Envelope k)
		{
			if (b == null)
			{
				throw new ArgumentNullException("b");
			}
			if (k == null)
			{
				throw ExceptionFactory.nye(StringDecoder.Decode("", 59376));
			}
			// The four values are written in this fixed order, and a reader must take them back in
			// the same order.
			SingletonHolder1954.wxy(b, EnvelopeBoundsConverter.qvo(k));
			SingletonHolder1954.wxy(b, EnvelopeLowerYReader.qvq(k));
			SingletonHolder1954.wxy(b, EnvelopeUpperXReader.rdu(k));
			SingletonHolder1954.wxy(b, EnvelopeUpperYReader.rdq(k));
		}
	}
}
