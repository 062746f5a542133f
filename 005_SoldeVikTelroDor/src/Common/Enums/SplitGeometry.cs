namespace SoldeVik.TelroDor.Common.Enums
{
    using System;

    /// <summary>Defines the split type when spliting multipart feature classes due to the lack of the multipart property.</summary>
    [Serializable]
    public enum SplitGeometry
    {
        /// <summary>Split the geometries into their parts.</summary>
        SPLIT_INTO_PARTS,
        /// <summary>Split the geometries into their components.</summary>
        SPLIT_INTO_COMPONENTS,
        /// <summary>Dont split the geometries.</summary>
        DONT_SPLIT,
    }
}
