/*
 * Holds a feature layer's symbology as five plain values: size, renderer, visibility flag, symbol
 * reference and color. ExportToKML.PrepareFeatures creates one per feature layer definition and
 * passes it, with values from the layer, to five calls before handing it to a FeatureExporter. No
 * property checks or converts its value.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class StyleSettings
    {
        /// <summary>
        /// Until set, size is 0, isVisible is false and the three reference fields are null.
        /// </summary>
        private double size;
        private CIMRenderer renderer;
        private bool isVisible;
        private CIMSymbolReference symbolReference;
        private CIMColor color;
        public double Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        public CIMRenderer Renderer
        {
            get
            {
                return this.renderer;
            }
            set
            {
                this.renderer = value;
            }
        }

        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                this.isVisible = value;
            }
        }

        public CIMSymbolReference SymbolReference
        {
            get
            {
                return this.symbolReference;
            }
            set
            {
                this.symbolReference = value;
            }
        }

        public CIMColor Color
        {
            get
            {
                return this.color;
            }
            set
            {
                this.color = value;
            }
        }
    }
}
