/*
 * Collects file extension constants, written in lowercase without a leading dot, and helpers that
 * compare or strip extensions. Comparisons pass both strings through NormalizeExtension and then
 * match them ignoring case under the invariant culture. PathEqualityComparer reuses that rule and
 * hashes the normalized text with the same case-insensitive comparer, so strings it treats as
 * equal also hash equally in sets and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

	internal static class FileExtensions2
	{
		public const string TxtExtension = "txt";

		public const string CsvExtension = "csv";

		public const string XslExtension = "xsl";

		public const string XsltExtension = "xslt";

		public const string HtmlExtension = "html";

		public const string XlsxExtension = "xlsx";

		public const string XlsExtension = "xls";

		public const string ShpExtension = "shp";

		public const string DbfExtension = "dbf";

		public const string GdbExtension = "gdb";

		public const string MdbExtension = "mdb";

		public const string SdcExtension = "sdc";

		public const string SdeExtension = "sde";

		public const string GpkgExtension = "gpkg";

		public const string SqliteExtension = "sqlite";

		public const string GeodatabaseExtension = "geodatabase";

		public const string KmlExtension = "kml";

		public const string KmzExtension = "kmz";

		public const string LyrxExtension = "lyrx";

		public const string ImgExtension = "img";

		public const string RtfExtension = "rtf";

		public const string TifExtension = "tif";

		public const string TiffExtension = "tiff";

		public const string PngExtension = "png";

		public const string PyExtension = "py";

		public const string XmlExtension = "xml";

		public const string AtomExtension = "atom";

		public const string GpxExtension = "gpx";

		public const string DgnExtension = "dgn";

		public const string DwgExtension = "dwg";

		public const string DxfExtension = "dxf";

		public const string JpgExtension = "jpg";

		public const string JpegExtension = "jpeg";

		public const string LasExtension = "las";

		public const string ZlasExtension = "zlas";

		public const string LasdExtension = "lasd";

		public const string JsonExtension = "json";

		/// <summary>
		/// Two null inputs compare equal, since both null-conditional calls give null.
		/// </summary>
		public static bool AreExtensionsEqual([DisallowNull] string first, [AllowNull] string second) => string.Equals(first?.NormalizeExtension(), second?.NormalizeExtension(), StringComparison.InvariantCultureIgnoreCase);

		/// <summary>
		/// Drops the directory and the last extension, then any trailing dots; for example,
		/// C:\data\roads..shp becomes roads.
		/// </summary>
		[return: NotNull]
		public static string TrimExtension([NotNull] [DisallowNull] string path) => System.IO.Path.GetFileNameWithoutExtension(path).TrimEnd(new char[] { '.' });

		public sealed class PathEqualityComparer : IEqualityComparer<string>
		{
			public bool Equals(string x, string y) => AreExtensionsEqual(x, y);

			/// <summary>
			/// Null hashes to 0, which fits Equals treating two nulls as equal.
			/// </summary>
			public int GetHashCode(string x) => x == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(x.NormalizeExtension());
		}
	}
