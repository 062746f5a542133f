namespace SoldeVik.TelroDor
{
    using System;

    /// <summary>Defines the coordinates used to compare geometries.</summary>
    [Serializable]
    public enum ZMComparison
    {
    /// <summary>Compare the geometries using their coordinates.</summary>
    COMPARE,
    /// <summary>Compare the geometries without their coordinates.</summary>
    DO_NOT_COMPARE, //this is XY only
  }
}
