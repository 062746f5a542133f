namespace SoldeVik.TelroDor.UI.Properties
{
    // The tool windows' option captions, looked up by their names in the part's UI resources.
    public partial class Resources
    {
        public static string VideoItemEmpty => ResourceManager.GetString(nameof(VideoItemEmpty), Culture);

        public static string DocumentationOption => ResourceManager.GetString(nameof(DocumentationOption), Culture);

        public static string CustomizeErrorFormat => ResourceManager.GetString(nameof(CustomizeErrorFormat), Culture);
    }
}
