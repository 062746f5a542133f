/*
 * Holds six settable strings describing a project; each starts as null and nothing validates them.
 */
namespace SoldeVik.TelroDor.Internal;

public sealed class ProjectMetadata
{
    public string Title { get; set; }

    public string Description { get; set; }

    public string Author { get; set; }

    public string Publisher { get; set; }

    public string Category { get; set; }

    public string LicenseName { get; set; }
}
