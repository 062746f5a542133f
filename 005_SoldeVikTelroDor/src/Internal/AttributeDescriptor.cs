using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Description of an attribute field in GPX.
    /// </summary>
    internal sealed class AttributeDescriptor
    {
        /// <summary>
        /// Gets or sets the name of the attribute.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the preferred alias name of the attribute.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the data type of the attribute.
        /// </summary>
        public GpxGeometryKind Type { get; set; }

        /// <summary>
        /// Gets or sets the maximum string length of the attribute.
        /// </summary>
        public int Length { get; set; }

        public AttributeDescriptor()
        {
        }

        public AttributeDescriptor(string name, string alias, GpxGeometryKind type)
        {
            Name = name;
            Alias = alias;
            Type = type;
        }

        /// <summary>
        /// Creates a new <see cref="AttributeDescriptor"/> instance.
        /// </summary>
        /// <param name="name">Name of attribute</param>
        /// <param name="alias">Field attribute alias name</param>
        /// <param name="type">Field attribute type</param>
        public static AttributeDescriptor Create(string name, string alias, GpxGeometryKind type)
        {
            AttributeDescriptor field = new();
            field.Name = name;
            field.Alias = alias;
            field.Type = type;
            return field;
        }
    }
}
