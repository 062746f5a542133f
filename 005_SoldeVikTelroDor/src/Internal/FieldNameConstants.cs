using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Defines constants and data structures for working with KML (Keyhole Markup Language) data.
    /// </summary>
    internal sealed class FieldNameConstants
    {
        public const string OIdFieldName = "FID";
        public const string ShapeFieldName = "SHAPE";

        #region Nested type: FieldCheckResult
        public class FieldCheckResult
        {
            public bool IsValid { get; set; }

            public KmlFieldSpec OriginalField { get; set; }

            public KmlFieldSpec ReplacementField { get; set; }

            public string Error { get; set; }
        }
        #endregion
    }

    #region Nested type: Base classes
    internal abstract class FieldDescriptor2
    {
        /// <summary>Name.</summary>
        public string FieldName { get; set; }
        /// <summary>Field Type.</summary>
        internal FieldType DataType { get; set; }
        /// <summary>Default.</summary>
        internal object DefaultValue { get; set; }
        internal int? Length { get; set; }
        public DatasetKinds Scope { get; set; }
        /// <summary>Index of the field in the feature class written (none until it is created).</summary>
        internal int? Index { get; set; }
    }
    #endregion

    #region Nested type: SchemaField
    internal sealed class SchemaField : KmlFieldSpec
    {
        internal SchemaField(string location, FieldType type) : base(KmlField.Untagged, location, type, DatasetKinds.All, null)
        {
            ArgumentGuard.NotNull(location, "Location");

            SchemaFieldName = location.Replace("/", "-");
            AttributeLabel = string.Concat(KmlLabels.FieldPrefix, location);
        }

        internal string SchemaFieldName { get; private set; }

        public override bool Equals(object obj)
        {
            return (this.Equals(obj as SchemaField));
        }

        public override bool Equals(KmlFieldSpec other)
        {
            SchemaField field = other as SchemaField;

            if (field == null)
            {
                return false;
            }

            if (this.Kind != field.Kind)
            {
                return false;
            }

            return SchemaFieldName == field.SchemaFieldName;
        }

        public override int GetHashCode()
        {
            return (Kind).GetHashCode() ^ SchemaFieldName.GetHashCode();
        }

        public override object Clone()
        {
            SchemaField copy = new SchemaField(SchemaFieldName, DataType);

            copy.Length = Length;
            copy.AttributeLabel = AttributeLabel;
            copy.FieldName = FieldName;

            return copy;
        }
    }
    #endregion

    #region Nested type: FeatureRecord
    internal sealed class FeatureRecord
    {
        /// <summary>
        /// Gets or sets the spatial geometry associated with the object.
        /// </summary>
        internal Geometry Geometry { get; set; }

        /// <summary>
        /// Gets or sets the collection of data associated with the object.
        /// </summary>
        /// <remarks>The keys in the dictionary represent kml fields, while the
        /// values represent their corresponding data.</remarks>
        internal Dictionary<KmlField, object> Data { get; set; }
    }
    #endregion
}
