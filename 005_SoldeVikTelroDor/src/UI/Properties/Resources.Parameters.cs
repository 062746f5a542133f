namespace SoldeVik.TelroDor.UI.Properties
{
    // The parameters selector's column headers, looked up by their names in the part's UI resources.
    public partial class Resources
    {
        public static string NameFieldText => ResourceManager.GetString(nameof(NameFieldText), Culture);

        public static string VariableValueFieldText => ResourceManager.GetString(nameof(VariableValueFieldText), Culture);
    }
}
