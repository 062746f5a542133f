/*
 * Holds the editable, ordered list of code and name pairs for a coded value domain, either empty
 * or loaded from an ArcGIS CodedValueDomain. Every code that is added, inserted, set, removed or
 * checked first goes through the inherited TryConvertValue, and that output is what gets stored or
 * compared. Codes are compared with the inherited Comparer and names with current-culture string
 * comparison. A copied snapshot of the loaded pairs is the baseline that IsModified checks against
 * and RestoreOriginals replays, until ResetState drops it or RebuildSnapshot replaces it.
 */
using System.Diagnostics;
using ArcGIS.Core.Data;
using System.Collections.Generic;
using System;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.DomainManager;

namespace SoldeVik.TelroDor.Internal {
    [DebuggerDisplay("Type = {Type}, Count = {Count}")]
    public sealed class CodedValueDomain2 : DomainDefinition {

        /// <summary>
        /// Order is meaningful, because the index-based accessors and IsModified both work position
        /// by position.
        /// </summary>
        readonly List<CodedValue> codedValues = [];
        readonly StringComparer StringComparer = System.StringComparer.CurrentCulture;
        /// <summary>
        /// Null after the parameterless constructor or after ResetState, and IsModified then always
        /// reports true.
        /// </summary>
        IReadOnlyList<CodedValue> initialValues;

        /// <summary>
        /// An empty domain starts disabled, with the default split and merge policies and no
        /// description.
        /// </summary>
        public CodedValueDomain2 () : base (DomainType.CodedValue) {
            Description = null;
            MergePolicy = DomainMergePolicy.DefaultValue;
            SplitPolicy = DomainSplitPolicy.DefaultValue;
            IsEnabled = false;
        }

        /// <summary>
        /// Name, description and policies are stored twice, as originals or defaults and as current
        /// values, so that the base RestoreOriginals has something to go back to.
        /// </summary>
        public CodedValueDomain2 (ArcGIS.Core.Data.CodedValueDomain domain) : this () {
            IsEnabled = true;
            Name = OriginalName = domain.GetName ();
            OriginalDescription = domain.GetDescription ();
            Description = OriginalDescription;
            FieldType = domain.GetFieldType ().FromArcGisFieldType ();
            DefaultSplitPolicy = domain.GetSplitPolicy ().ToDomainSplitPolicy ();
            SplitPolicy = DefaultSplitPolicy;
            DefaultMergePolicy = domain.GetMergePolicy ().ToDomainMergePolicy ();
            MergePolicy = DefaultMergePolicy;
            foreach (KeyValuePair<object, string> codedValue in domain.GetCodedValuePairs ())
                AddEntry (codedValue.Key, codedValue.Value);
            // Builds new CodedValue objects, so later SetValue or SetName calls on live entries
            // leave the snapshot unchanged.
            initialValues = codedValues.Select (d => new CodedValue (d.Code, d.Name)).ToList ();
        }

        [Serializable]
        [DebuggerDisplay ("Code = {Code}, Name = {Name}")]
        class CodedValue {
            public CodedValue (object code, string name) {
                Code = code;
                Name = name;
            }
            public object Code { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Lets GetCodeAndName and RestoreOriginals unpack an entry into a tuple.
            /// </summary>
            public void Deconstruct (out object code, out string name) {
                code = Code;
                name = Name;
            }
        }

        public int Count => codedValues.Count;

        public void AddEntry (object code, string name) {
            TryConvertValue (code, out object c);
            codedValues.Add (new CodedValue (c, name));
        }

        public void InsertEntry (int index, object code, string name) {
            // The index must point at an existing entry, so Count is rejected and appending has to
            // go through AddEntry.
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            TryConvertValue (code, out object c);
            codedValues.Insert (index, new CodedValue (c, name));
        }

        public void RemoveByValue (object code) {
            TryConvertValue (code, out object c);
            // Removes every matching entry, so with codes 1, 2, 1, removing 1 leaves only 2.
            codedValues.RemoveAll (d => Comparer.Compare (d.Code, c) == 0);
        }

        public void RemoveAt (int index) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            codedValues.RemoveAt (index);
        }

        public (object code, string name) GetCodeAndName (int index) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            (object code, string name) = codedValues [index];
            return (code, name);
        }

        public (string code, string name) GetEntryAsStrings (int index) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            (object code, string name) = codedValues [index];
            return (code.ToString (), name);
        }

        public object GetValue (int index) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            return codedValues [index].Code;
        }

        public string GetName (int index) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            return codedValues [index].Name;
        }

        public void SetValue (int index, object value) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            TryConvertValue (value, out object v);
            codedValues [index].Code = v;
        }

        public void SetName (int index, string name) {
            if (index < 0 || index >= codedValues.Count) throw new IndexOutOfRangeException ();
            codedValues [index].Name = name;
        }

        public void Clear () => codedValues.Clear ();

        public void SortByName (bool descending) {
            // The pattern test amounts to c != 0: entries sort by name first, with ties broken by
            // code, and the sign flip reverses both keys when descending is set.
            codedValues.Sort ((x, y) =>
                (descending ? -1 : 1) * (
                StringComparer.Compare (x.Name, y.Name) is int c && (c == 0 ? 0 : 1) is int n && n != 0
                ? c
                : Comparer.Compare (x.Code, y.Code)));
        }

        public void SortByValue (bool descending) {
            // Mirror of SortByName, ordering by code first and by name on ties. For example, codes
            // 1 and 1 named "B" and "A" sort ascending as "A", then "B".
            codedValues.Sort ((x, y) =>
                (descending ? -1 : 1) * (
                Comparer.Compare (x.Code, y.Code) is int c && (c == 0 ? 0 : 1) is int n && n != 0
                ? c
                : StringComparer.Compare (x.Name, y.Name)));
        }

        /// <summary>
        /// Compares by position, so the same pairs in a different order still count as modified.
        /// </summary>
        public override bool IsModified () {
            if (base.IsModified () || initialValues is null || initialValues.Count != Count)
                return true;
            for (int i = 0; i < Count; i++) {
                if (!string.Equals (codedValues [i].Name, initialValues [i].Name) || Comparer.Compare (codedValues [i].Code, initialValues [i].Code) != 0) {
                    return true;
                }
            }
            return false;
        }
        public override void RestoreOriginals () {
            // When modified, the base values are restored first, then the list is rebuilt from the
            // snapshot through AddEntry, which converts each code again.
            if (!IsModified ())
                return;
            base.RestoreOriginals ();
            codedValues.Clear ();
            foreach ((object code, string name) in initialValues)
                AddEntry (code, name);
        }
        public override void ResetState () {
            base.ResetState ();
            // With the snapshot gone, IsModified stays true until RebuildSnapshot sets a new
            // baseline.
            initialValues = null;
        }
        public override bool IsValidValue (object code) {
            // False when the code fails conversion or when no stored code compares equal to it.
            return TryConvertValue (code, out object c) && codedValues.Any (d => Comparer.Compare (d.Code, c) == 0);
        }
        protected override void InitializeDefaults () {
            base.InitializeDefaults ();
            foreach (CodedValue codedValue in codedValues)
                codedValue.Code = TryConvertValue (codedValue.Code, out object c) ? c : GetDefaultValue ();
        }
        public override bool IsValidMergePolicy (DomainMergePolicy policy) {
            // Only DefaultValue is accepted.
            return policy == DomainMergePolicy.DefaultValue;
        }
        public override bool IsValidSplitPolicy (DomainSplitPolicy policy) {
            // Accepts only the policy members whose underlying integer is 1 or 2.
            return (int) policy is 1 or 2;
        }

        /// <summary>
        /// Makes the current entries the new baseline for IsModified and RestoreOriginals.
        /// </summary>
        public void RebuildSnapshot () {
            initialValues = codedValues.Select (d => new CodedValue (d.Code, d.Name)).ToList ();
        }
    }
}
