/*
 * A plain mutable container for the attract tool's settings: each property reads and writes its
 * own private field directly, with no checks, copying or defaults beyond the language's own.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.AttractFeatures;

public class AttractFeaturesProps
{
    string spatial_reference;
    /// <summary>
    /// Nullable, so an unset distance stays null rather than reading as zero.
    /// </summary>
    double? maxDistance;
    bool has_z;
    bool has_m;
    bool baselineCrossing;
    NodeList<SegmentNode> tree;
    double expansion;
    /// <summary>
    /// Both arrays are stored and returned by reference, so edits through any holder are seen by
    /// all, and nothing keeps their lengths equal.
    /// </summary>
    int[] oidBaseLine;
    string[] shapeBaseLine;

    public string SpatialReference {
        get { return spatial_reference; }
        set {spatial_reference = value; }
    }

    public double? MaxDistance {
        get { return maxDistance; }
        set {maxDistance = value; }
    }

    public bool HasZ {
        get { return has_z; }
        set {has_z = value; }
    }

    public bool HasM {
        get { return has_m; }
        set {has_m = value; }        
    }

    public bool BaselineCrossing {
        get { return baselineCrossing; }
        set {baselineCrossing = value; }        
    }

    public NodeList<SegmentNode> Tree {
        get { return tree; }
        set {tree = value; }        
    }

    public double Expansion {
        get { return expansion; }
        set {expansion = value; }        
    }
    public int[] OidBaseLine {
        get { return oidBaseLine; }
        set {oidBaseLine = value; }        
    }
    public string[] ShapeBaseLine {
        get { return shapeBaseLine; }
        set {shapeBaseLine = value; }        
    }


    
}
