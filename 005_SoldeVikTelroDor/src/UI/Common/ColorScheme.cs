using System;
using System.Windows;

namespace SoldeVik.TelroDor.UI.Common
{
    /// <summary>
    /// Describes a single SoldeVik color scheme
    /// </summary>
    public sealed class ColorScheme
    {
        /// <summary>
        /// Constructs a new, named, color scheme
        /// </summary>
        /// <param name="name">The name of the color scheme</param>
        /// <param name="resourceAddress">The resource address of the color scheme</param>
        /// <exception cref="ArgumentNullException">If name and/or resourceAddress are null</exception>
        /// <exception cref="UriFormatException"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public ColorScheme(string name, Uri resourceAddress)
        {
            if (name is null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (resourceAddress is null)
            {
                throw new ArgumentNullException(nameof(resourceAddress));
            }

            Name = name;
            ResourceDictionary stream = new ResourceDictionary();
            stream.Source = resourceAddress;
            Resources = stream;
        }

        /// <summary>
        /// Gets the resources associated with the color scheme
        /// </summary>
        public ResourceDictionary Resources { get; }
        /// <summary>
        /// Gets the name of the color scheme
        /// </summary>
        public string Name { get; }
    }
}
