/*
 * Adds an extent and a flag named FilterEnabled to the inherited SourceProperties, each stored and
 * returned unchanged with no validation.
 */
namespace SoldeVik.TelroDor.Internal;

internal class SelectionParameters : SourceProperties
{
    private ArcGIS.Core.Geometry.Envelope _extent;

    private bool _filterEnabled;

    public ArcGIS.Core.Geometry.Envelope Extent
    {
        get
        {
            return _extent;
        }
        set
        {
            _extent = value;
        }
    }

    public bool FilterEnabled
    {
        get
        {
            return _filterEnabled;
        }
        set
        {
            _filterEnabled = value;
        }
    }
}
