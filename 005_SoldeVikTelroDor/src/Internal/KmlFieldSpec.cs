/*
 * Describes optional KML-derived attribute fields, each pairing a KmlField kind with a field name,
 * field type, dataset scope, default value and attribute label. The constructor looks up the label
 * in defaultLabels for tagged kinds and leaves it unset for Untagged ones, so subclasses such as
 * SchemaField can assign their own. Twelve static instances cover the tagged kinds. Equality and
 * hashing use only Kind, and Clone rebuilds a spec through the constructor and then copies Length
 * and AttributeLabel.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Represents an <b>optional</b> field that is <b>not</b> defined in the schema.
    /// Used to derive additional geometry or symbol attributes</summary>
    internal class KmlFieldSpec : FieldDescriptor2, IEquatable<KmlFieldSpec>, ICloneable
    {
        /// <summary>
        /// Maps each tagged kind to its label. Every kind used by the twelve static specs has an
        /// entry here, so for them the constructor's empty-string fallback is not taken.
        /// </summary>
        private static readonly Dictionary<KmlField, string> defaultLabels = new Dictionary<KmlField, string>
        {
            { KmlField.Name, KmlLabels.Name },
            { KmlField.Description, KmlLabels.Description },
            { KmlField.Visibility, KmlLabels.Visibility },
            { KmlField.Open, KmlLabels.Open },
            { KmlField.Color, KmlLabels.Color },
            { KmlField.Width, KmlLabels.Width },
            { KmlField.Fill, KmlLabels.Fill },
            { KmlField.Label, KmlLabels.Label },
            { KmlField.AltitudeMode, KmlLabels.AltitudeMode },
            { KmlField.Tessellate, KmlLabels.Tessellate },
            { KmlField.Altitude, KmlLabels.Altitude },
            { KmlField.Extrude, KmlLabels.Extrude }
        };

        #region Implemented Fields
        public static readonly KmlFieldSpec NameField = new KmlFieldSpec(KmlField.Name, StringResourceDecoder.Decrypt("", 63272), FieldType.String, DatasetKinds.All, string.Empty);
        public static readonly KmlFieldSpec DescriptionAttribute = new KmlFieldSpec(KmlField.Description, StringResourceDecoder.Decrypt("", 62700), FieldType.String, DatasetKinds.All, string.Empty);
        public static readonly KmlFieldSpec VisibilityField = new KmlFieldSpec(KmlField.Visibility, StringResourceDecoder.Decrypt("", 57711), FieldType.String, DatasetKinds.All, string.Empty);
        public static readonly KmlFieldSpec OpenField = new KmlFieldSpec(KmlField.Open, StringResourceDecoder.Decrypt("", 63599), FieldType.String, DatasetKinds.All, string.Empty);
        public static readonly KmlFieldSpec ColorField = new KmlFieldSpec(KmlField.Color, StringResourceDecoder.Decrypt("", 58335), FieldType.String, DatasetKinds.All, string.Empty);
        public static readonly KmlFieldSpec WidthField = new KmlFieldSpec(KmlField.Width, StringResourceDecoder.Decrypt("", 58683), FieldType.String, DatasetKinds.All, string.Empty);
        public static readonly KmlFieldSpec FillField = new KmlFieldSpec(KmlField.Fill, StringResourceDecoder.Decrypt("", 60447), FieldType.String, DatasetKinds.All, string.Empty);
        /// <summary>
        /// Label and Tessellate are small integers defaulting to 0. Label applies to Geometries
        /// datasets and Tessellate only to LinesAndPolygons.
        /// </summary>
        public static readonly KmlFieldSpec LabelField = new KmlFieldSpec(KmlField.Label, StringResourceDecoder.Decrypt("", 59510), FieldType.SmallInteger, DatasetKinds.Geometries, 0);
        /// <summary>
        /// The default is the member name of ClampToGround stored as text, which fits the String
        /// field type.
        /// </summary>
        public static readonly KmlFieldSpec AltitudeModeField = new KmlFieldSpec(KmlField.AltitudeMode, StringResourceDecoder.Decrypt("", 59515), FieldType.String, DatasetKinds.All, Enum.GetName(typeof(AltitudeMode), AltitudeMode.ClampToGround));
        public static readonly KmlFieldSpec TessellateField = new KmlFieldSpec(KmlField.Tessellate, StringResourceDecoder.Decrypt("", 59862), FieldType.SmallInteger, DatasetKinds.LinesAndPolygons, 0);
        /// <summary>
        /// Altitude and Extrude are integers defaulting to 0 and are scoped to Elevated datasets
        /// only.
        /// </summary>
        public static readonly KmlFieldSpec AltitudeField = new KmlFieldSpec(KmlField.Altitude, StringResourceDecoder.Decrypt("", 59578), FieldType.Integer, DatasetKinds.Elevated, 0);
        public static readonly KmlFieldSpec ExtrudeField = new KmlFieldSpec(KmlField.Extrude, StringResourceDecoder.Decrypt("", 58931), FieldType.Integer, DatasetKinds.Elevated, 0);
        #endregion Implemented Fields

        /// <summary>
        /// The protected setter lets subclasses replace the label; SchemaField sets it to
        /// KmlLabels.FieldPrefix followed by its location.
        /// </summary>
        public string AttributeLabel { get; protected set; }

        public KmlField Kind { get; private set; }

        protected KmlFieldSpec(KmlField name, string fieldName, FieldType type, DatasetKinds scope, object defaultValue)
        {
            Kind = name;
            //Default labels
            if (name != KmlField.Untagged)
            {
                // A tagged kind with no entry gets an empty label rather than null. Untagged skips
                // this block entirely, so its AttributeLabel stays null until a subclass sets it.
                if (!defaultLabels.TryGetValue(name, out var defaultLabel))
                {
                    defaultLabel = string.Empty;
                }
                AttributeLabel = defaultLabel;
            }
            FieldName = fieldName;
            DataType = type;
            Scope = scope;
            DefaultValue = defaultValue;
        }
        public override bool Equals(object obj)
        {
            return (this.Equals(obj as KmlFieldSpec));
        }
        /// <summary>
        /// This is virtual so subclasses can narrow equality; SchemaField also requires a matching
        /// SchemaFieldName.
        /// </summary>
        public virtual bool Equals(KmlFieldSpec other)
        {
            if (other == null)
            {
                return false;
            }
            // Only Kind is compared, so two specs with the same kind but different names or types
            // are equal, which keeps this consistent with GetHashCode.
            return this.Kind == other.Kind;
        }
        public override int GetHashCode()
        {
            return Kind.GetHashCode();
        }
        public virtual object Clone()
        {
            // The constructor derives a default label again here, and it is overwritten below.
            // Index is not passed, so the copy starts without one.
            var copy = new KmlFieldSpec(Kind, FieldName, DataType, Scope, DefaultValue);

            copy.Length = Length;
            // Copying the label after construction keeps any label a subclass or caller assigned,
            // instead of the default lookup.
            copy.AttributeLabel = AttributeLabel;

            return copy;
        }
    }
}
