/*
 * Holds red, green, blue and alpha bytes that are read-only from outside; only Create builds
 * instances, since the constructor and setters are private.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal sealed class RgbaColor
	{
		private byte red;

		private byte green;

		private byte blue;

		private byte alpha;

		private RgbaColor()
		{
		}

		public byte Red
		{
			get
			{
				return red;
			}
			private set
			{
				red = value;
			}
		}

		public byte Green
		{
			get
			{
				return green;
			}
			private set
			{
				green = value;
			}
		}

		public byte Blue
		{
			get
			{
				return blue;
			}
			private set
			{
				blue = value;
			}
		}

		public byte Alpha
		{
			get
			{
				return alpha;
			}
			private set
			{
				alpha = value;
			}
		}

		/// <summary>
		/// Alpha defaults to 255, fully opaque; passing 0 gives a fully transparent colour.
		/// </summary>
		public static RgbaColor Create(byte r, byte g, byte b, byte a = byte.MaxValue)
		{
			RgbaColor color = new RgbaColor();
			color.Alpha = a;
			color.Red = r;
			color.Green = g;
			color.Blue = b;
			return color;
		}
	}
}
