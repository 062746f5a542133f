namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using SoldeVik.TelroDor.Tools.Resources;

    /// <summary>Defines the type of a cell.</summary>
    [Serializable]
    public enum CellType
    {
        /// <summary>Rectangular cell.</summary>
        [LocalizedDescription(typeof(Resource), "CellType_Rectangular")]
        Rectangular,
        /// <summary>Hexagonal cell.</summary>
        [LocalizedDescription(typeof(Resource), "CellType_Hexagonal")]
        Hexagonal,
    }
}
