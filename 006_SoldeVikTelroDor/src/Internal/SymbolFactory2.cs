/*
 * Builds ArcGIS CIM symbols, including strokes, fills, point, line, polygon and text symbols, and
 * picture markers loaded from image files, and wraps arrays as read-only lists. The shorter
 * overloads pass down to one full overload each, filling in black, width 1, font size 10 and
 * Verdana. Every multi-layer symbol is assembled by Compose, which drops null layers. MakeMarker
 * reads an image file and embeds it as a base64 data URL, and ReadOnlyArrayWrapper exposes an
 * array through the collection interfaces while refusing every change.
 */
#nullable disable

using ArcGIS.Core.CIM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class SymbolFactory2 : ISymbolFactory
	{
		private static ISymbolFactory InstanceValue;

		private SymbolFactory2() { }

		/// <summary>
		/// Created on first access and then reused for later calls.
		/// </summary>
		public static ISymbolFactory Instance => InstanceValue ??= new SymbolFactory2();

		public CIMStroke DefaultStroke => MakeStroke();

		public CIMTextSymbol DefaultTextSymbol => MakeTextSymbol();

		/// <summary>
		/// Returns null for an unsupported extension, a null path, or any failure while reading or
		/// converting the file, so callers must check the result.
		/// </summary>
		public CIMMarker MakeMarker(string filenameA)
		{
			StringBuilder encodedPictureBuilder = null;
			CIMMarker markerValue = null;
			string filename = Path.GetExtension(path: filenameA)?.ToLowerInvariant();

			// Only the lowercased extension decides acceptance, so "Icon.PNG" is taken, while a
			// path with no extension falls to the default case.
			switch (filename)
			{
				case ".bmp":
				case ".jpg":
				case ".png":
				case ".gif":
					break;
				default:
					return null;
			}

			try
			{
				// Strips the leading dot to form the MIME subtype, so ".jpg" becomes "jpg" and
				// then "jpeg".
				string contentType = filename.Substring(1, filename.Length - 1);
				if (contentType == "jpg") { contentType = "jpeg"; }
				using (FileStream streamSR = new(filenameA, FileMode.Open, FileAccess.Read))
				using (Bitmap bmpSource = new(streamSR))
				{
					// The decoded Bitmap is encoded to bytes by ImageConverter instead of reusing
					// the file's bytes, and the stream and bitmap are both disposed when the block
					// ends.
					byte[] encodedPictureData = (byte[])new ImageConverter().ConvertTo(bmpSource, typeof(byte[]));
					encodedPictureBuilder = new StringBuilder().Append("data:image/").Append(contentType)
						.Append(";base64,").Append(Convert.ToBase64String(encodedPictureData, Base64FormattingOptions.InsertLineBreaks));
					// The marker size is three quarters of the pixel width, so a 32-pixel-wide
					// image gives 24.
					CIMPictureMarker pictureMarker = new() { URL = encodedPictureBuilder.ToString(),
						Size = bmpSource.Width * 0.75,
						ColorLocked = false, Enable = true, DominantSizeAxis3D = DominantSizeAxis.Y, ScaleX = 1, };
					markerValue = pictureMarker;
				}
			}
			catch
			{
				// Any exception, such as a missing file or an unreadable image, yields null and is
				// not passed on to the caller.
				markerValue = null;
			}
			return markerValue;
		}

		public CIMStroke MakeStroke() => MakeStroke(ColorPresets.Instance.Black, width: 1);

		public CIMStroke MakeStroke(CIMColor color) => MakeStroke(color, width: 1);

		public CIMStroke MakeStroke(CIMColor color, double width)
		{
			// Every stroke overload ends here, so all strokes get round caps and joins.
			CIMSolidStroke s = new() { Color = color, Width = width, ColorLocked = false, Enable = true,
				CapStyle = LineCapStyle.Round, JoinStyle = LineJoinStyle.Round, CloseCaps3D = false, LineStyle3D = Simple3DLineStyle.Strip, MiterLimit = 10, };
			return s;
		}

		public CIMFill MakeFill(CIMColor color) => new CIMSolidFill() { Color = color, };

		public CIMPointSymbol MakePointSymbol(CIMMarker marker) => Compose<CIMPointSymbol>(marker);

		public CIMLineSymbol MakeLineSymbol(CIMColor color) => Compose<CIMLineSymbol>(MakeStroke(color));

		public CIMLineSymbol MakeLineSymbol(CIMStroke stroke) => Compose<CIMLineSymbol>(stroke);

		public CIMPolygonSymbol MakePolygonSymbol(CIMFill fill, CIMStroke stroke) => Compose<CIMPolygonSymbol>(stroke, fill);

		public CIMTextSymbol MakeTextSymbol() => MakeTextSymbol(fontSize: 10);

		public CIMTextSymbol MakeTextSymbol(double fontSize) => MakeTextSymbol(ColorPresets.Instance.Black, fontSize);

		public CIMTextSymbol MakeTextSymbol(CIMColor color, double fontSize) => MakeTextSymbol(color, fontSize, fontFamilyName: "Verdana");

		public CIMTextSymbol MakeTextSymbol(CIMColor color, double fontSize, string fontFamilyName)
		{
			// The glyphs are filled by a polygon symbol that has only a fill layer and no outline.
			CIMTextSymbol ts = new()
			{
				Symbol = Compose<CIMPolygonSymbol>(MakeFill(color)),
				Height = fontSize, FontFamilyName = fontFamilyName, };
			return ts;
		}

		public T1 Compose<T1>(params CIMSymbolLayer[] aryOfSybmolLayers) where T1 : CIMMultiLayerSymbol, new()
		{
			T1 multiSym = Activator.CreateInstance<T1>();
			// Null elements are filtered out, so MakePointSymbol(null) gives a point symbol with
			// an empty layer array, and MakePolygonSymbol keeps its stroke-then-fill order.
			// Passing a null array itself makes Where throw.
			multiSym.SymbolLayers = aryOfSybmolLayers.Where(static x => x != null).ToArray(); return multiSym;
		}
	}

	/// <summary>
	/// Read-only view over the captured array p, in which every member is an explicit interface
	/// implementation. Reads go straight to p, so later writes to that array show through, and
	/// every mutating member throws NotSupportedException.
	/// </summary>
	internal sealed class ReadOnlyArrayWrapper<T4>(T4[] p) : IEnumerable, ICollection, IList, IEnumerable<T4>, IReadOnlyCollection<T4>, IReadOnlyList<T4>, ICollection<T4>, IList<T4>
#pragma warning disable 1591
	{
		IEnumerator System.Collections.IEnumerable.GetEnumerator() => ((IEnumerable)p).GetEnumerator();

		int System.Collections.ICollection.Count => p.Length;

		bool System.Collections.ICollection.IsSynchronized => false;

		/// <summary>
		/// The wrapper itself serves as the lock object.
		/// </summary>
		object System.Collections.ICollection.SyncRoot => this;

		void System.Collections.ICollection.CopyTo(System.Array array, int index) => ((ICollection)p).CopyTo(array, index);

		/// <summary>
		/// An index outside the array throws the array's IndexOutOfRangeException.
		/// </summary>
		object System.Collections.IList.this[int index] { get => p[index]; set => throw new NotSupportedException(); }

		bool System.Collections.IList.IsFixedSize => true;

		bool System.Collections.IList.IsReadOnly => true;

		int System.Collections.IList.Add(object value) => throw new NotSupportedException();

		void System.Collections.IList.Clear() => throw new NotSupportedException();

		bool System.Collections.IList.Contains(object value) => ((IList)p).Contains(value);

		int System.Collections.IList.IndexOf(object value) => ((IList)p).IndexOf(value);

		void System.Collections.IList.Insert(int index, object value) => throw new NotSupportedException();

		void System.Collections.IList.Remove(object value) => throw new NotSupportedException();

		void System.Collections.IList.RemoveAt(int index) => throw new NotSupportedException();

		System.Collections.Generic.IEnumerator<T4> System.Collections.Generic.IEnumerable<T4>.GetEnumerator() => ((IEnumerable<T4>)p).GetEnumerator();

		int System.Collections.Generic.IReadOnlyCollection<T4>.Count => p.Length;

		T4 System.Collections.Generic.IReadOnlyList<T4>.this[int index] => p[index];

		int System.Collections.Generic.ICollection<T4>.Count => p.Length;

		bool System.Collections.Generic.ICollection<T4>.IsReadOnly => true;

		void System.Collections.Generic.ICollection<T4>.Add(T4 item) => throw new NotSupportedException();

		void System.Collections.Generic.ICollection<T4>.Clear() => throw new NotSupportedException();

		bool System.Collections.Generic.ICollection<T4>.Contains(T4 item) => ((ICollection<T4>)p).Contains(item);

		void System.Collections.Generic.ICollection<T4>.CopyTo(T4[] array, int index) => ((ICollection<T4>)p).CopyTo(array, index);

		bool System.Collections.Generic.ICollection<T4>.Remove(T4 item) => throw new NotSupportedException();

		T4 System.Collections.Generic.IList<T4>.this[int index] { get => p[index]; set => throw new NotSupportedException(); }

		int System.Collections.Generic.IList<T4>.IndexOf(T4 item) => ((IList<T4>)p).IndexOf(item);

		void System.Collections.Generic.IList<T4>.Insert(int index, T4 item) => throw new NotSupportedException();

		void System.Collections.Generic.IList<T4>.RemoveAt(int index) => throw new NotSupportedException();
#pragma warning restore 1591
	}
}
