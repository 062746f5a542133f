namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The title of the grid to contours window's contour definition page.
/// </summary>
internal static class ContoursDefinitionTitle
{
    public static string Get() => UI.Properties.Resources.ConvertGridToContours_ContourDefinition;
}
