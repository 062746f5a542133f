namespace SoldeVik.TelroDor.Geoprocessing;

/// <summary>
/// Interface for geoprocessing tools developed by XTools.
/// </summary>
public interface IXTGPTool
{
    string DisplayName { get; }
    string Name { get; }
    string Description { get; }
    string Category { get; }

}
