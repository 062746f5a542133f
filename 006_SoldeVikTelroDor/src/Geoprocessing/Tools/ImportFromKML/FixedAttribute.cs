/*
 * Describes one extra field by a type string and a name string. The constructor and both setters
 * store the values as given, so neither is checked against known field types, and either may be
 * null or changed later.
 */
namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    /// <summary>
    /// Represents a field, given by its type and name.
    /// </summary>
    public sealed class FixedAttribute
    {
        /// <summary>
        /// Initializes a new instance of the FixedAttribute class.
        /// </summary>
        /// <param name="type">The field type</param>
        /// <param name="name">The field name</param>
        public FixedAttribute(string type, string name)
        {
            fieldType = type;
            fieldName = name;
        }

        /// <summary>
        /// There is no parameterless constructor, so both values must be supplied when an instance
        /// is created.
        /// </summary>
        private string fieldType;

        /// <summary>
        /// Gets or sets the field type.
        /// </summary>
        public string Type
        {
            get => fieldType;
            set => fieldType = value;
        }

        private string fieldName;

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        public string Name
        {
            get => fieldName;
            set => fieldName = value;
        }
    }
}
