/*
 * Defines a fixed set of special import fields, each tagged with a ServiceFieldType, a name, a
 * field type and the dataset kinds that own it. The static constructor builds every instance and
 * then two read-only lists: DisplayFields for symbol, label and transparency, and ServiceFields
 * for all seven. Equality and hashing use only ServiceType, so two instances with the same type
 * match even with different names. Label and RasterName, both named "Name", stay distinct.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Tools.KML
{
    public class ServiceField : ImportField, IEquatable<ServiceField>
    {
        internal static readonly ServiceField Symbology;
        internal static readonly ServiceField Label;
        internal static readonly ServiceField Transparency;
        internal static readonly ServiceField ObjectId;
        internal static readonly ServiceField Shape;

        internal static readonly ServiceField RasterName;
        internal static readonly ServiceField Raster;

        internal static readonly IList<ServiceField> DisplayFields;
        public static readonly IList<ServiceField> ServiceFields;
        private ServiceFieldType serviceType;

        internal ServiceFieldType ServiceType
        {
            get
            {
                return this.serviceType;
            }
            private set
            {
                this.serviceType = value;
            }
        }
        /// <summary>
        /// The constructors chain downward. The four-argument one sets type, name, field type and
        /// owner; the five-argument one then sets IsNullable; this one finally sets DefaultValue,
        /// so each adds one setting on top of the last.
        /// </summary>
        protected ServiceField(ServiceFieldType serviceFieldType, string fieldName, FieldType fieldType, AttributeFieldOwner owner, bool isNullable, object defaultValue) : this(serviceFieldType, fieldName, fieldType, owner, isNullable)
        {
            this.DefaultValue = defaultValue;
        }
        protected ServiceField(ServiceFieldType serviceFieldType, string fieldName, FieldType fieldType, AttributeFieldOwner owner, bool isNullable) : this(serviceFieldType, fieldName, fieldType, owner)
        {
            this.IsNullable = isNullable;
        }
        protected ServiceField(ServiceFieldType serviceFieldType, string fieldName, FieldType fieldType, AttributeFieldOwner owner)
        {
            this.ServiceType = serviceFieldType;
            this.Name = fieldName;
            base.FieldType = fieldType;
            this.Owner = owner;
        }

        static ServiceField()
        {
            // Owner values are flag combinations: Symbology belongs to point, polyline and polygon
            // datasets, while Transparency belongs only to polygon datasets.
            ServiceField.Symbology = new ServiceField(ServiceFieldType.Symbology, "Symbol", FieldType.String, AttributeFieldOwner.PointDataset | AttributeFieldOwner.PolylineDataset | AttributeFieldOwner.PolygonDataset, false, string.Empty);
            ServiceField.Label = new ServiceField(ServiceFieldType.Labeling, "Name", FieldType.String, AttributeFieldOwner.PointDataset, false, string.Empty);
            ServiceField serviceField = new ServiceField(ServiceFieldType.Transparency, "Transparency", FieldType.SmallInteger, AttributeFieldOwner.PolygonDataset, false, 0);
            ServiceField.Transparency = serviceField;
            ServiceField.ObjectId = new ServiceField(ServiceFieldType.ObjectId, "ObjectID", FieldType.OID, AttributeFieldOwner.All, false);
            ServiceField.Shape = new ServiceField(ServiceFieldType.Shape, "Shape", FieldType.Geometry, AttributeFieldOwner.PointDataset | AttributeFieldOwner.PolylineDataset | AttributeFieldOwner.PolygonDataset | AttributeFieldOwner.RasterCatalog, false);
            ServiceField.RasterName = new ServiceField(ServiceFieldType.RasterName, "Name", FieldType.String, AttributeFieldOwner.Raster, false);
            // Raster uses the four-argument constructor, so its IsNullable and DefaultValue keep
            // whatever ImportField gives them by default.
            ServiceField.Raster = new ServiceField(ServiceFieldType.Raster, "Raster", FieldType.Raster, AttributeFieldOwner.RasterCatalog);
            // The lists are built after all fields are assigned, since building them earlier would
            // put null entries in them. Array.AsReadOnly wraps the arrays, so calling Add or
            // Remove through the IList throws NotSupportedException.
            ServiceField.DisplayFields = Array.AsReadOnly(new ServiceField[]
            {
                ServiceField.Symbology,
                ServiceField.Label,
                ServiceField.Transparency
            });
            ServiceField.ServiceFields = Array.AsReadOnly(new ServiceField[]
            {
                ServiceField.ObjectId,
                ServiceField.Shape,
                ServiceField.Raster,
                ServiceField.RasterName,
                ServiceField.Symbology,
                ServiceField.Label,
                ServiceField.Transparency
            });
        }
        public bool Equals(ServiceField other)
        {
            return other != null && this.ServiceType == other.ServiceType;
        }
        public override bool Equals(object obj)
        {
            // A null obj, or one that is not a ServiceField, becomes null through the as cast and
            // so compares unequal.
            return this.Equals(obj as ServiceField);
        }
        public override int GetHashCode()
        {
            return this.ServiceType.GetHashCode();
        }
    }
}
