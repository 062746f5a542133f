/*
 * Holds the settings for overlaying one feature layer on another. They cover which input and
 * overlay fields go to the output, whether only the overlay's selected features are used, whether
 * an overlay ID field is added and under what name, and a distance tolerance. The list and
 * Tolerance getters create their backing objects on first read, so callers can add to them without
 * null checks. The layer, flag and name properties just store what they are given.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Tools.Identity
{
    public sealed class IdentityParameters : FeatureConversionParameters
    {
        #region fields

        private List<IField> _inputFields;
        private List<IField> _overlayFields;
        private Tolerance _tolerance;
        private FeatureLayer _overlayLayer;

        private bool _useOverlayLayerSelection;
        private bool _addOverlayIdField;
        private string _overlayIdFieldName;

        #endregion

        #region properties

        /// <summary>
        /// The fields of the inputFeatureclass to include in the output feature class. When empty, all fields are included.
        /// </summary>
        public List<IField> InputFields
        {
            // Setting null is allowed; the next read then stores and returns a new empty list.
            get { return _inputFields ?? (_inputFields = new List<IField>()); }
            // For a List, Equals compares references, so assigning the same instance does nothing
            // and any other list replaces the old one.
            set { if (!Equals(_inputFields, value)) _inputFields = value; }
        }

        public FeatureLayer OverlayLayer
        {
            get { return _overlayLayer; }
            // Null until set, and nothing here checks the value.
            set { _overlayLayer = value; } 
        }

        /// <summary>true to use the selected features in OverlayLayer</summary>
        public bool UseOverlayLayerSelection
        {
            get { return _useOverlayLayerSelection; }
            set { _useOverlayLayerSelection = value; } 
        }
        
        /// <summary>
        /// The fields of the overlay feature class to include in the output feature class. When empty, no fields are included.
        /// </summary>
        public List<IField> OverlayFields
        {
            get { return _overlayFields ?? (_overlayFields = new List<IField>()); }
            // Same lazy creation and reference check as InputFields, but an empty list here means
            // no overlay fields are carried over.
            set { if (!Equals(_overlayFields, value)) _overlayFields = value; }
        }

        /// <summary>
        /// Determines whether to add the overlay ID field
        /// </summary>
        public bool AddOverlayIdField
        {
            get { return _addOverlayIdField; }
            set { _addOverlayIdField = value; } 
        }
        
        /// <summary>
        /// The name for the ID field of OverlayLayer in the output fc. Only used when AddOverlayIdField is true
        /// </summary>
        public string OverlayIdFieldName
        {
            get { return _overlayIdFieldName; }
            // Stored as given, even while AddOverlayIdField is false.
            set { _overlayIdFieldName = value; } 
        }

        /// <summary>Features within this distance are cropped up</summary>
        public Tolerance Tolerance
        {
            // A default Tolerance is built on first read if none has been set.
            get { return _tolerance ?? (_tolerance = new Tolerance()); }
            set { if (!Equals(_tolerance, value)) _tolerance = value; }
        }

        #endregion
    }
}
