/*
 * Holds GeoTIFF export settings as plain mutable properties whose defaults come from the
 * constructor, so a new instance embeds a colormap when one is available and leaves
 * multidimensional processing and COG output off.
 */
namespace SoldeVik.TelroDor.Tools
{
    public class ExportGeoTiffOptions
    {

        #region Constructors

        public ExportGeoTiffOptions()
        {
            EmbedColormapIfAvailable = true;
            ProcessAsMultidimensional = false;
            ExportAsCog = false;
            CogOverviewResamplingMethod = "None";
            CogCompression = "None";
        }
        #endregion Constructors

        #region Properties

        public bool EmbedColormapIfAvailable { get; set; }

        public bool ProcessAsMultidimensional { get; set; }

        public bool ExportAsCog { get; set; }

        /// <summary>
        /// Resampling and compression are free-form strings defaulting to "None"; nothing here
        /// validates them or ties them to ExportGeoTiffResampling.
        /// </summary>
        public string CogOverviewResamplingMethod { get; set; }

        public string CogCompression { get; set; }

        #endregion Properties

    }
}
