/*
 * Builds ArcGIS CIM colors, strokes, fills, picture markers and symbols through two singletons,
 * each reached by its static Instance property. ColorPalette makes RGB colors from four channel
 * values, and its black and white properties pass this palette and fixed values to
 * InstanceHolder0508.CreateRgbColor. In SymbolFactory, point, line and polygon symbols, and the
 * fill inside a text symbol, are all assembled by CreateMultiLayerSymbol from individual layers.
 * CreateMarker reads an image file and embeds its converted bytes as Base64 text in a picture
 * marker's URL.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class ColorPalette : IColorPalette
	{
		/// <summary>
		/// The constructor is private, so outside code reaches the palette only through this field
		/// via Instance.
		/// </summary>
		private static readonly IColorPalette instance = InstanceHolder0518.Create();

		public static IColorPalette Instance => instance;

		public CIMColor BlackColor => InstanceHolder0508.CreateRgbColor(this, 0.0, 0.0, 0.0, 100.0);

		public CIMColor WhiteColor => InstanceHolder0508.CreateRgbColor(this, 255.0, 255.0, 255.0, 100.0);

		/// <summary>
		/// Each double is narrowed to float before it is stored on the new color, so precision
		/// beyond float is lost; alpha defaults to 100.
		/// </summary>
		public CIMRGBColor CreateRgbColor(double red, double green, double blue, double alpha = 100.0)
		{
			CIMRGBColor color = new CIMRGBColor();
			MailerSession.SetRed(color, (float)red);
			MailerRegistry.SetGreen(color, (float)green);
			MailerPlanner.SetBlue(color, (float)blue);
			AlphaSetter.SetAlpha(color, (float)alpha);
			return color;
		}

		private ColorPalette()
		{
		}
	}
	internal sealed class SymbolFactory : ISymbolFactory
	{
		/// <summary>
		/// Created lazily on the first read of Instance rather than when the type loads.
		/// </summary>
		private static ISymbolFactory instance;

		public static ISymbolFactory Instance
		{
			get
			{
				ISymbolFactory factory = instance;
				if (factory == null)
				{
					factory = (instance = InstanceHolder0528.Create());
				}
				return factory;
			}
		}

		public CIMStroke DefaultStroke2 => InstanceHolder0538.GetDefaultStroke(this);

		public CIMTextSymbol DefaultTextSymbol2 => InstanceHolder0548.GetDefaultTextSymbol(this);

		/// <summary>
		/// Returns null instead of throwing in two cases: the extension matches none of the four
		/// accepted values, or any step of reading or converting the image fails.
		/// </summary>
		public CIMMarker CreateMarker(string fileName)
		{
			string extension = NameFormatter.Normalize(Slot271.GetExtension(fileName));
			if (!SingletonHolder2835.AreEqual(extension, StringResourceDecoder.Decrypt("", 62723))
				&& !SingletonHolder2835.AreEqual(extension, StringResourceDecoder.Decrypt("", 60014))
				&& !SingletonHolder2835.AreEqual(extension, StringResourceDecoder.Decrypt("", 62881))
				&& !SingletonHolder2835.AreEqual(extension, StringResourceDecoder.Decrypt("", 61034)))
			{
				return null;
			}
			try
			{
				// Called with start 1 and a length one less than the extension's, so the
				// extension's first character is left out of the format name.
				string format = SingletonHolder4255.Substring(extension, 1, StaticInstanceHolder256.GetLength(extension) - 1);
				// One accepted format is renamed to another before it goes into the URL.
				if (SingletonHolder2835.AreEqual(format, StringResourceDecoder.Decrypt("", 61990)))
				{
					format = StringResourceDecoder.Decrypt("", 59498);
				}
				FileStream stream = InstanceHolder0558.OpenFile(fileName, FileMode.Open, FileAccess.Read);
				try
				{
					Bitmap bitmap = InstanceHolder0488.CreateBitmap(stream);
					try
					{
						// The bitmap is run through an image converter into a byte array, and
						// those bytes, not the raw file, are what gets embedded.
						byte[] imageBytes = (byte[])SelfInstanceHolder213.ConvertTo(InstanceHolder0568.CreateImageConverter(), bitmap, typeof(byte[]));
						// The URL is built from a fixed prefix, the format, a fixed separator, and
						// then the Base64 bytes with line breaks inserted.
						StringBuilder url = InstanceHolder2128.Append(InstanceHolder2128.Append(InstanceHolder2128.Append(SingletonHolder0832.Append(InstanceHolder0698.Rent(), StringResourceDecoder.Decrypt("", 60375)), format), StringResourceDecoder.Decrypt("", 62642)), InstanceHolder0578.ToBase64String(imageBytes, Base64FormattingOptions.InsertLineBreaks));
						CIMPictureMarker marker = new CIMPictureMarker();
						InstanceHolder0588.SetUrl(marker, SingletonHolder1745.ToText(url));
						// Marker size is the bitmap's size scaled by 0.75; for example, a size of
						// 32 gives 24.
						MarkerSizeSetter.SetSize(marker, BitmapSizeProvider.GetSize(bitmap) * 0.75);
						InstanceHolder0448.SetOverprint(marker, false);
						InstanceHolder0458.SetEnable(marker, true);
						DominantSizeAxisSetter.SetDominantSizeAxis(marker, DominantSizeAxis.Y);
						ScaleFactorSetter.SetScale(marker, 1.0);
						return marker;
					}
					finally
					{
						// Nested finally blocks unwind inner first, so the bitmap is disposed
						// before the stream it was read from.
						if (bitmap != null)
						{
							SingletonHolder0954.Dispose(bitmap);
						}
					}
				}
				finally
				{
					if (stream != null)
					{
						SingletonHolder0954.Dispose(stream);
					}
				}
			}
			catch
			{
				// Any exception, including one from opening the file, ends here as null, after the
				// finally blocks have disposed whatever was opened.
				return null;
			}
		}

		public CIMStroke CreateStroke()
		{
			// The two shorter overloads pass a width of 1.0 to SolidStrokeFactory.CreateStroke.
			return SolidStrokeFactory.CreateStroke(this, ColorWrapper.GetColor(BlackColorSource.GetSource()), 1.0);
		}

		public CIMStroke CreateStroke(CIMColor color)
		{
			return SolidStrokeFactory.CreateStroke(this, color, 1.0);
		}

		public CIMStroke CreateStroke(CIMColor color, double width)
		{
			// Produces a solid stroke with round caps and joins, a miter limit of 10, overprint
			// off and the layer enabled.
			CIMSolidStroke stroke = new CIMSolidStroke();
			InstanceHolder1936.SetColor(stroke, color);
			WidthSetter.SetWidth(stroke, width);
			InstanceHolder0448.SetOverprint(stroke, false);
			InstanceHolder0458.SetEnable(stroke, true);
			InstanceHolder0398.SetCapStyle(stroke, LineCapStyle.Round);
			InstanceHolder0408.SetJoinStyle(stroke, LineJoinStyle.Round);
			InstanceHolder0418.SetCloseCaps3D(stroke, false);
			InstanceHolder0428.SetLineStyle3D(stroke, Simple3DLineStyle.Strip);
			InstanceHolder0438.SetMiterLimit(stroke, 10.0);
			return stroke;
		}

		public CIMFill CreateFill(CIMColor color)
		{
			return InstanceHolder0308.CreateSolidFill(color);
		}

		public CIMPointSymbol CreatePointSymbol(CIMMarker marker)
		{
			return this.CreateMultiLayerSymbol<CIMPointSymbol>(new CIMSymbolLayer[] { marker });
		}

		public CIMLineSymbol CreateLineSymbol(CIMColor color)
		{
			return this.CreateMultiLayerSymbol<CIMLineSymbol>(new CIMSymbolLayer[] { LineLayerFactory.CreateStroke(this, color) });
		}

		public CIMLineSymbol CreateLineSymbol(CIMStroke stroke)
		{
			return this.CreateMultiLayerSymbol<CIMLineSymbol>(new CIMSymbolLayer[] { stroke });
		}

		public CIMPolygonSymbol CreatePolygonSymbol(CIMFill fill, CIMStroke stroke)
		{
			// The stroke is placed before the fill in the layer array; either may be null, in
			// which case CreateMultiLayerSymbol drops it.
			return this.CreateMultiLayerSymbol<CIMPolygonSymbol>(new CIMSymbolLayer[]
			{
				stroke,
				fill
			});
		}

		public CIMTextSymbol CreateTextSymbol()
		{
			// Each overload adds one more default: size 10, then black, then a font style name
			// from StringResourceDecoder.
			return DefaultTextFactory.CreateTextSymbol(this, 10.0);
		}

		public CIMTextSymbol CreateTextSymbol(double size)
		{
			return TextFactory.CreateTextSymbol(this, ColorWrapper.GetColor(BlackColorSource.GetSource()), size);
		}

		public CIMTextSymbol CreateTextSymbol(CIMColor color, double size)
		{
			return TextColorFactory.CreateTextSymbol(this, color, size, StringResourceDecoder.Decrypt("", 60319));
		}

		public CIMTextSymbol CreateTextSymbol(CIMColor color, double size, string fontStyle)
		{
			CIMTextSymbol textSymbol = new CIMTextSymbol();
			// The text is colored by a polygon symbol holding a single fill layer built from the
			// given color.
			SymbolLayersSetter.SetSymbol(textSymbol, this.CreateMultiLayerSymbol<CIMPolygonSymbol>(new CIMSymbolLayer[] { PolygonLayerFactory.CreateFill(this, color) }));
			TextSizeSetter.SetHeight(textSymbol, size);
			TextStringSetter.SetFontStyleName(textSymbol, fontStyle);
			return textSymbol;
		}

		public T CreateMultiLayerSymbol<T>(params CIMSymbolLayer[] layers) where T : CIMMultiLayerSymbol, new()
		{
			T result = new T();
			// Null layers are filtered out while the order of the rest is kept, so a null marker
			// gives a point symbol with zero layers.
			InstanceHolder1282.SetSymbolLayers(result, layers.Where(layer => layer != null).ToArray());
			return result;
		}

		private SymbolFactory()
		{
		}
	}
}
