namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using SoldeVik.TelroDor.Tools.Resources;

    /// <summary>Describes the export bound.</summary>
    [Serializable]
    public enum ExportBound
    {
        /// <summary>The bound is an extent.</summary>
  [LocalizedDescription(typeof(Resource), "ExportBound_Extent")]
  Extent,
        /// <summary>The bound is a set of graphics.</summary>
        [LocalizedDescription(typeof(Resource), "ExportBound_Graphics")]
        Graphics,
        /// <summary>The bound is a set of selected features.</summary>
        [LocalizedDescription(typeof(Resource), "ExportBound_Features")]
        Features
    }
}
