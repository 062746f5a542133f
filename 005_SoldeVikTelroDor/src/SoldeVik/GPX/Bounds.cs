using System;
using System.Globalization;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    /// <summary>
    /// Represents the boundaries of a GPX document
    /// </summary>
    public sealed class Bounds : GpxElement
    {
        internal const string Tag = "bounds";

        private double xMin;
        /// <summary>
        /// Gets or sets the minimum X value (i.e., longitude).
        /// </summary>
        public double XMin { get { return xMin; } set { xMin = value; } }

        private double xMax;
        /// <summary>
        /// Gets or sets the maximum X value (i.e., longitude).
        /// </summary>
        public double XMax { get { return xMax; } set { xMax = value; } }

        private double yMin;
        /// <summary>
        /// Gets or sets the minimum Y value (i.e., latitude).
        /// </summary>
        public double YMin { get { return yMin; } set { yMin = value; } }

        private double yMax;
        /// <summary>
        /// Gets or sets the maximum Y value (i.e., latitude).
        /// </summary>
        public double YMax { get { return yMax; } set { yMax = value; } }

        private double zMin;
        /// <summary>
        /// Gets or sets the minimum z value (i.e., elevation).
        /// </summary>
        public double ZMin { get { return zMin; } set { zMin = value; } }

        private double zMax;
        /// <summary>
        /// Gets or sets the maximum z value (i.e., elevation).
        /// </summary>
        public double ZMax { get { return zMax; } set { zMax = value; } }

        /// <summary>
        /// Serializes this <see cref="GpxElement"/> to 
        /// its XML representation.
        /// </summary>
        /// <param name="ns">The GPX schema namespace.</param>
        /// <returns>An <see cref="XElement"/> representing this
        /// <see cref="GpxElement"/>.</returns>
        public XElement Serialize(XNamespace ns = null)
        {
            XElement element = new XElement(Bounds.Tag);
            element.Add(new XAttribute("minlat", this.YMin));
            element.Add(new XAttribute("minlon", this.XMin));
            element.Add(new XAttribute("maxlat", this.YMax));
            element.Add(new XAttribute("maxlon", this.XMax));
            return element;
        }

        /// <summary>
        /// Deserializes the specified element into this <see cref="Bounds"/> instance.
        /// </summary>
        /// <param name="element">The element to deserialize.</param>
        public void Deserialize(XElement element)
        {
            if (element == null) return;
            if (!element.IsNamed(Bounds.Tag)) return;

            this.YMin = Convert.ToDouble((string)element.Attribute("minlat"), CultureInfo.InvariantCulture);
            this.YMax = Convert.ToDouble((string)element.Attribute("maxlat"), CultureInfo.InvariantCulture);
            this.XMin = Convert.ToDouble((string)element.Attribute("minlon"), CultureInfo.InvariantCulture);
            this.XMax = Convert.ToDouble((string)element.Attribute("maxlon"), CultureInfo.InvariantCulture);
        }
    }
}
