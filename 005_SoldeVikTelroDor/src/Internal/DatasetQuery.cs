/*
 * Holds a dataset query parameter over value type T: the chosen fields, optional per-field values,
 * a Parameters list and a read-only dataset type and filter. Setting FieldValues also sets the
 * selected fields and the IsModified flag. Both field setters pass a joined text form of the
 * fields to DatasetWriter.evbx, then pass SelectedFields and DisplayValue to ChangeNotifier2.evbz.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class DatasetQuery<T> : FieldFilterBase, ISelectedFieldsParameter, IParameter, IParameterEvents, IDisposable where T : struct
    {
        private XtDatasetType? datasetType;
        private IDataSourceState filter;
        private System.Collections.Generic.IEnumerable<IFieldDefinition> fields;
        private System.Collections.Generic.IEnumerable<Tuple<IFieldDefinition, T?>> selected;
        private System.Collections.Generic.IEnumerable<T> parameters;
        /// <summary>
        /// True only after FieldValues is set with a field of type Geometry; the SelectedFields
        /// setter leaves it unchanged.
        /// </summary>
        private bool isModified;

        public DatasetQuery(string name, string displayName, ParameterType parameterType = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
            : base(name, displayName, parameterType, direction)
        { }

        protected override void OnFilterAdded(Objects.Data.FieldType t)
        {
            AddFilter(t);
        }

        protected override void OnFilterRemoved(Objects.Data.FieldType t)
        {
            RemoveFilter(t);
        }

        /// <summary>
        /// SelectedFields is cleared first, then FieldValues; a null FieldValues also nulls the
        /// fields and sets IsModified to false, so DatasetWriter.evbx runs twice with string.Empty.
        /// </summary>
        protected override void OnFieldsReset()
        {
            this.SelectedFields = null;
            this.FieldValues = null;
        }

        public XtDatasetType? DatasetType
        {
            get
            {
                return this.datasetType;
            }
        }

        public IDataSourceState Filter
        {
            get
            {
                return this.filter;
            }
        }

        public System.Collections.Generic.IEnumerable<T> Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                this.parameters = value;
                // Only DisplayValue goes to ChangeNotifier2.evbz here; fields and IsModified stay
                // as they were.
                ChangeNotifier2.evbz(this, PropertyNames2.Parameter.DisplayValue);
            }
        }

        public System.Collections.Generic.IEnumerable<IFieldDefinition> SelectedFields
        {
            get
            {
                return this.fields;
            }
            set
            {
                this.fields = value;
                // Each field is mapped through InstanceHolder0599.ctby and the results are joined
                // with "];["; a null list gives string.Empty, while an empty list still goes to
                // Slot087.coos.
                DatasetWriter.evbx(this, this.fields == null ? string.Empty : Slot087.coos("];[", this.fields.Select((a) => { return InstanceHolder0599.ctby(a); })));
                ChangeNotifier2.evbz(this, PropertyNames2.FieldProperties2.SelectedFields);
                ChangeNotifier2.evbz(this, PropertyNames2.Parameter.DisplayValue);
            }
        }

        public System.Collections.Generic.IEnumerable<Tuple<IFieldDefinition, T?>> FieldValues
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
                // The fields are a deferred projection of each tuple's Item1, read again on each
                // enumeration; for tuples (A, 5) and (B, null) the fields are A then B.
                this.fields = (this.selected == null ? null : this.selected.Select((a) => { return a.Item1; }));
                // False for null or empty values; Any stops at the first field whose
                // InstanceHolder0629.ctce type is Geometry.
                this.IsModified = (this.fields != null && this.fields.Any((a) => { return InstanceHolder0629.ctce(a) == Objects.Data.FieldType.Geometry; }));
                DatasetWriter.evbx(this, this.fields == null ? string.Empty : Slot087.coos("];[", this.fields.Select((a) => { return InstanceHolder0599.ctby(a); })));
                ChangeNotifier2.evbz(this, PropertyNames2.FieldProperties2.SelectedFields);
                ChangeNotifier2.evbz(this, PropertyNames2.Parameter.DisplayValue);
            }
        }

        public bool IsModified
        {
            get
            {
                return this.isModified;
            }
            private set
            {
                this.isModified = value;
            }
        }
    }
}
