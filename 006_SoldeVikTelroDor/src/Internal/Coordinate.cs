/*
 * Parses one coordinate from text split on commas or single spaces and formats it back. The
 * spaceSeparated flag records which splitter Parse used so that Format can pick its output
 * pattern.
 */
using System;
using System.Globalization;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class Coordinate
	{
		/// <summary>
		/// Set by each Parse call and false before the first one, so a coordinate that was never
		/// parsed uses the default branch in Format.
		/// </summary>
		private bool spaceSeparated;

		private double x;

		private double y;

		private double z;

		public double X
		{
			get
			{
				return x;
			}
			set
			{
				x = value;
			}
		}

		public double Y
		{
			get
			{
				return y;
			}
			set
			{
				y = value;
			}
		}

		public double Z
		{
			get
			{
				return z;
			}
			set
			{
				z = value;
			}
		}


		internal void Parse(string text, bool useSpaceSeparator = false)
		{
			if (text == null)
			{
				throw ExceptionFactory.nye("750ccfabded64040b1e9f04e9a19aecd");
			}
			spaceSeparated = useSpaceSeparator;
			string[] array;
			if (spaceSeparated)
			{
				array = avp.omc(text, ' ', StringSplitOptions.None);
			}
			else
			{
				array = avp.omc(text, ',', StringSplitOptions.None);
			}
			// One part, such as "10", is an error, whereas an empty part like the middle of
			// "10,,5" only fails its own parse.
			if (array == null || array.Length < 2)
			{
				throw SharedInstanceHolder291.CreateArgumentException(text, "750ccfabded64040b1e9f04e9a19aecd");
			}
			// The same provider is used in Format, so numbers are written with the culture they
			// are read with.
			CultureInfo formatProvider = SingletonHolder241.pfb();
			double parsedX = 0;
			double parsedY = 0;
			double parsedZ = 0;
			// A part that fails to parse is skipped, so its component keeps its previous value
			// instead of becoming zero.
			if (NumberParser.rag(array[0], NumberStyles.Any, formatProvider, ref parsedX))
			{
				SingletonHolder2113.vjq(this, parsedX);
			}
			if (NumberParser.rag(array[1], NumberStyles.Any, formatProvider, ref parsedY))
			{
				SingletonHolder2123.vjs(this, parsedY);
			}
			// Z is read only when there are exactly three parts: "10,20" and "10,20,5,7" both
			// leave Z untouched.
			if (array.Length != 3)
			{
				return;
			}
			if (NumberParser.rag(array[2], NumberStyles.Any, formatProvider, ref parsedZ))
			{
				SingletonHolder2133.vju(this, parsedZ);
			}
		}

		internal string Format()
		{
			int num;
			if (spaceSeparated)
			{
				num = 0;
			}
			else
			{
				num = 1;
			}
			switch (num)
			{
			case 0:
				return SingletonHolder2173.vkc(SingletonHolder241.pfb(), "{0}, {1} {2}", SingletonHolder2143.vjw(this), SingletonHolder2153.vjy(this), SingletonHolder2163.vka(this));
			default:
				return SingletonHolder2173.vkc(SingletonHolder241.pfb(), "{0} {1} {2}", SingletonHolder2143.vjw(this), SingletonHolder2153.vjy(this), SingletonHolder2163.vka(this));
			}
		}
	}
}
