// Stand-in for the GIS host's SDK: the settings of an export to an image file (file name and size in pixels), held.
using System.IO;

namespace ArcGIS.Desktop.Mapping {
	public abstract class ExportFormat {
		public string OutputFileName { get; set; }

		public int Height { get; set; }

		public int Width { get; set; }

		// The output file's folder exists and its name is a valid file name.
		public bool ValidateOutputFilePath() {
			if (string.IsNullOrWhiteSpace(OutputFileName)) return false;
			string name = Path.GetFileName(OutputFileName);
			string folder = Path.GetDirectoryName(Path.GetFullPath(OutputFileName));
			return name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && Directory.Exists(folder);
		}
	}
}
