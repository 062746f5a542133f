/*
 * Abstract base holding a feature source, a use-selection flag and a spatial reference, each
 * stored unchecked; its protected constructor means only derived classes create instances.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal;

internal abstract class SelectionSourceBase
    {
    private FeatureSource selection;
    private bool useSelection;

    protected SelectionSourceBase() { }

    public FeatureSource FeatureSource { get => selection; set => selection = value; }
    public bool UseSelection { get => useSelection; set => useSelection = value; }
    public SpatialReference SpatialReference { get => spatialReference; set => spatialReference = value; }
    private SpatialReference spatialReference;
    }
