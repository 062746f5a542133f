namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using SoldeVik.TelroDor.Tools.Resources;

    /// <summary>Describes the source of an extent.</summary>
    [Serializable]
    public enum ExtentSource
    {
        /// <summary>The extent comes from the current map.</summary>
        [LocalizedDescription(typeof(Resource), "ExtentSource_Current")]
        CurrentExtent,
        /// <summary>The extent is a layer's extent.</summary>
        [LocalizedDescription(typeof(Resource), "ExtentSource_Layer")]
        LayerExtent,
        /// <summary>The extent comes form selected features.</summary>
        [LocalizedDescription(typeof(Resource), "ExtentSource_SelectedFeatures")]
        SelectedFeaturesExtent,
        /// <summary>The extent comes from selected graphics.</summary>
        [LocalizedDescription(typeof(Resource), "ExtentSource_SelectedGraphics")]
        SelectedGraphicsExtent,
        /// <summary>The extent is a custom value.</summary>
        [LocalizedDescription(typeof(Resource), "ExtentSource_Custom")]
        CustomExtent,
    }
}
