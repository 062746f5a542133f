// Stand-in for the GIS host's SDK: the settings of a project to create (held, handed to Project.CreateAsync).
namespace ArcGIS.Desktop.Core {
	public class CreateProjectSettings {
		public string Name { get; set; }
		public string LocationPath { get; set; }
		public TemplateType TemplateType { get; set; }
		public bool CreateNewProjectFolder { get; set; }
	}
}
