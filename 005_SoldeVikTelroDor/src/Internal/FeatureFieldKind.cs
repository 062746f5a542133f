/*
 * Describes a fixed set of feature-class fields, each pairing a RenderMode role with a field name,
 * a field type, the dataset kinds it applies to and, for some, a default value. The instances are
 * built once as static fields and grouped into two lists, LabelingKinds and AllKinds. Equality and
 * hashing use only Role, so two kinds with the same role compare equal whatever their other
 * properties.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
    #region Nested type: FeatureFieldKind
    internal sealed class FeatureFieldKind : FieldDescriptor2, IEquatable<FeatureFieldKind>
    {
        internal static readonly FeatureFieldKind ObjectIdKind = new FeatureFieldKind(RenderMode.ObjectId, StringResourceDecoder.Decrypt("", 60625), FieldType.String, DatasetKinds.Geometries, string.Empty);
        /// <summary>Labeling.</summary>
        internal static readonly FeatureFieldKind Labeling = new FeatureFieldKind(RenderMode.Labeling, StringResourceDecoder.Decrypt("", 63345), FieldType.String, DatasetKinds.PointDataset, string.Empty);
        /// <summary>
        /// No default value is passed here, so DefaultValue stays null for this kind, and likewise
        /// for Shape and LengthKind.
        /// </summary>
        internal static readonly FeatureFieldKind ReferenceKind = new FeatureFieldKind(RenderMode.Reference, StringResourceDecoder.Decrypt("", 60079), FieldType.OID, DatasetKinds.All);
        internal static readonly FeatureFieldKind Shape = new FeatureFieldKind(RenderMode.Shape, StringResourceDecoder.Decrypt("", 59379), FieldType.Geometry, DatasetKinds.GeometriesAndMultipatch);
        /// <summary>Layout.</summary>
        internal static readonly FeatureFieldKind LayoutKind = new FeatureFieldKind(RenderMode.Layout, StringResourceDecoder.Decrypt("", 59493), FieldType.String, DatasetKinds.Elevated);
        internal static readonly FeatureFieldKind LengthKind = new FeatureFieldKind(RenderMode.Length, StringResourceDecoder.Decrypt("", 60529), FieldType.Raster, DatasetKinds.Multipatch);

        /// <summary>
        /// Holds the two string kinds that default to an empty string; both of them also appear in
        /// AllKinds.
        /// </summary>
        internal static readonly IList<FeatureFieldKind> LabelingKinds = new List<FeatureFieldKind>
        {
            ObjectIdKind,
            Labeling
        };

        /// <summary>
        /// Lists each of the six static kinds once, in this order.
        /// </summary>
        public static readonly IList<FeatureFieldKind> AllKinds = new List<FeatureFieldKind>
        {
            ReferenceKind,
            Shape,
            LengthKind,
            LayoutKind,
            ObjectIdKind,
            Labeling
        };

        /// <summary>
        /// Chains to the four-argument constructor first and then sets DefaultValue, so every other
        /// property is assigned before the default.
        /// </summary>
        protected FeatureFieldKind(RenderMode role, string fieldName, FieldType type, DatasetKinds scope, object defaultValue) : this(role, fieldName, type, scope)
        {
            DefaultValue = defaultValue;
        }

        protected FeatureFieldKind(RenderMode role, string fieldName, FieldType type, DatasetKinds scope)
        {
            Role = role;
            FieldName = fieldName;
            DataType = type;
            Scope = scope;
        }

        /// <summary>
        /// Role is the whole identity of a kind, because both Equals and GetHashCode read only this
        /// property.
        /// </summary>
        internal RenderMode Role { get; private set; }

        public bool Equals(FeatureFieldKind other)
        {
            return other != null && Role == other.Role;
        }

        public override bool Equals(object obj)
        {
            // A null obj or one of another type becomes null through the as cast, so the typed
            // overload returns false.
            return (this.Equals(obj as FeatureFieldKind));
        }

        public override int GetHashCode()
        {
            return Role.GetHashCode();
        }
    }
    #endregion
}
