// Stand-in for the GIS host's SDK: makes CIM colours (RGB; alpha as a 0-100 percentage) from the values or colours given.
using ArcGIS.Core.CIM;

namespace ArcGIS.Desktop.Mapping {
	public class ColorFactory {
		public static ColorFactory Instance { get; } = new ColorFactory();

		public CIMColor CreateRGBColor(double red, double green, double blue, double alpha = 100) => CIMColor.CreateRGBColor(red, green, blue, alpha);

		public CIMColor CreateColor(System.Drawing.Color color) => CreateRGBColor(color.R, color.G, color.B, color.A * 100.0 / 255);

		public CIMColor CreateColor(System.Windows.Media.Color color) => CreateRGBColor(color.R, color.G, color.B, color.A * 100.0 / 255);

		public CIMColor RedRGB => CreateRGBColor(255, 0, 0);

		public CIMColor GreyRGB => CreateRGBColor(128, 128, 128);

		public CIMColor BlackRGB => CreateRGBColor(0, 0, 0);

		public CIMColor YellowRGB => CreateRGBColor(255, 255, 0);
	}
}
