/*
 * Splits a whitespace-separated run of coordinates into Coordinate objects, each part parsed with
 * comma separators. Format joins the list back into one space-separated string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class CoordinateCollection
	{
		internal const string CoordinatesElementName = "coordinates";

		/// <summary>
		/// Null until ParseCoordinates fills it or the setter assigns it, which is why Format
		/// checks for null.
		/// </summary>
		private List<Coordinate> coordinates;

		public CoordinateCollection()
		{
		}

		public List<Coordinate> Coordinates
		{
			get
			{
				return coordinates;
			}
			set
			{
				coordinates = value;
			}
		}


		internal void ParseCoordinates(string text)
		{
			// Input for which SpatialReferenceStringChecker.nlx holds returns at once and leaves
			// the list unchanged.
			if (SpatialReferenceStringChecker.nlx(text))
			{
				return;
			}
			text = ajb.nmz(text, "\t", " ");
			// Empty entries are kept, so runs of spaces produce extra parts, and the loop tests
			// each one with nlx before parsing it.
			string[] parts = avp.omc(text, ' ', StringSplitOptions.None);
			if (parts == null || parts.Length == 0)
			{
				throw SharedInstanceHolder291.CreateArgumentException(text, "b05533b9f7994c57b6a4c600d4303544");
			}
			SingletonHolder2183.vke(this, bxv.qqq(parts.Length));
			for (int index = 0; index < parts.Length; index++)
			{
				string part = parts[index];
				if (SpatialReferenceStringChecker.nlx(SingletonHolder481.pxo(part)))
				{
					continue;
				}
				// A part that fails to parse is dropped on its own, and the remaining parts are
				// still read.
				try
				{
					Coordinate coordinate = bya.qra();
					SingletonHolder1683.vgi(coordinate, part, false);
					bxx.qqu(ass.ogh(this), coordinate);
				}
				catch
				{
				}
			}
		}

		internal string Format()
		{
			StringBuilder builder = StringBuilderFactory2.nml();
			// A null list writes no coordinates.
			if (ass.ogh(this) != null)
			{
				List<Coordinate>.Enumerator enumerator = SingletonHolder1963.vim(ass.ogh(this));
				try
				{
					while (SingletonHolder1983.viq(ref enumerator))
					{
						Coordinate coordinate = SingletonHolder1973.vio(ref enumerator);
						// The separator is added only once the builder already holds text, so the
						// first coordinate gets none.
						if (SharedInstanceHolder048.tio(builder) > 0)
						{
							StringBuilderAppender.nhd(builder, ' ');
						}
						StringBuilderAppender2.nhf(builder, SingletonHolder1713.vgo(coordinate));
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			return StringBuilderToString.nhj(builder);
		}
	}
}
