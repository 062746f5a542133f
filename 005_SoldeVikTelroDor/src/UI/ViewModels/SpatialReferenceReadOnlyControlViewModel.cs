/*
 * Shows a coordinate system parameter's spatial reference as read-only text, with a popup from
 * which a spatial reference can be picked. Label, tooltip and watermark can be overridden locally
 * but fall back to the parameter's own text when the override is empty. Choosing a reference runs
 * SetSpatialReferenceCommand. That command writes the reference into the parameter's
 * DefaultSpatialReference, refreshes the name and info dictionary, and closes the popup. No copy
 * of the reference is kept here; every read goes back to the parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.Geoprocessing;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Validation;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class SpatialReferenceReadOnlyControlViewModel : ControlViewModelBase
    {
        private readonly CoordinateSystemParameter _spatialReferenceParam;
        private ICommand _setSpatialReferenceCmd;

        private bool _isMapSpatialReferencesPopupOpen;
        private bool _visible = true;
        /// <summary>
        /// Cached result of GetCheckedSpatialRefInfo, recomputed only when a non-null reference is
        /// assigned through SpatialReference.
        /// </summary>
        IDictionary<string, string> _spatialRefInfo = null;
        private string _label;
        private string _tooltip;
        private string _watermark;

        public SpatialReferenceReadOnlyControlViewModel(CoordinateSystemParameter spatialReferenceParam)
        {
            if (spatialReferenceParam == null)
                throw new ArgumentNullException("spatialReferenceParam");
            _spatialReferenceParam = spatialReferenceParam;
        }

        public bool Complete
        {
            get
            {
                // A disabled control never counts as complete. An enabled optional parameter
                // always does, even with an error, and a required one does when the parameter has
                // no error.
                if (IsEnabled)
                {
                    if (_spatialReferenceParam.ParameterType == ParameterType.Optional)
                        return true;
                    return !_spatialReferenceParam.HasError;
                }
                return false;
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    this.ResetValue("Visible");
                    _visible = value;
                    this.NotifyPropertyChanged("Visible");
                }
            }
        }

        /// <summary>
        /// Data entry label
        /// </summary>
        public string Label
        {
            get
            {
                // An empty or null override falls back to the parameter's label, so assigning an
                // empty string restores the default.
                if (!string.IsNullOrEmpty(_label))
                    return _label;
                return _spatialReferenceParam.Label;
            }
            set
            {
                // Compares against the effective label, not the stored override: if the
                // parameter's label is "Output" and no override is set, assigning "Output" stores
                // nothing and raises no notification.
                if (value != Label)
                {
                    this.ResetValue("Label");
                    _label = value;
                    NotifyPropertyChanged("Label");
                }
            }
        }
        public string Tooltip
        {
            get
            {
                if (!string.IsNullOrEmpty(_tooltip))
                    return _tooltip;
                return _spatialReferenceParam.Tooltip;
            }
            set
            {
                // Same rule as Label: the override is stored only when it differs from what the
                // getter currently returns.
                if (value != Tooltip)
                {
                    this.ResetValue("Tooltip");
                    _tooltip = value;
                    NotifyPropertyChanged("Tooltip");
                }
            }
        }
        public string Watermark
        {
            get
            {
                if (!string.IsNullOrEmpty(_watermark))
                    return _watermark;
                return _spatialReferenceParam.Watermark;
            }
            set
            {
                if (value != Watermark)
                {
                    this.ResetValue("Watermark");
                    _watermark = value;
                    NotifyPropertyChanged("Watermark");
                }
            }
        }

        /// <summary>
        /// Always true, independent of the parameter; Complete reads IsEnabled instead.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return true;
            }
        }

        public bool IsMapSpatialReferencesPopupOpen
        {
            get { return _isMapSpatialReferencesPopupOpen; }
            set
            {
                if (_isMapSpatialReferencesPopupOpen != value)
                {
                    this.ResetValue("IsMapSpatialReferencesPopupOpen");
                    _isMapSpatialReferencesPopupOpen = value;
                    NotifyPropertyChanged("IsMapSpatialReferencesPopupOpen");
                }
            }
        }

        public string SpatialReferenceName
        {
            get
            {
                ISpatialReference csParam = _spatialReferenceParam.DefaultSpatialReference;
                String spatialInfo = (csParam != null) ? csParam.Name : null;
                // Covers both a missing reference and one whose name is null.
                if (spatialInfo == null)
                    spatialInfo = NoSpatialReferenceName;
                return spatialInfo;
            }
        }

        /// <summary>
        /// Get and Set the SpatialReference
        /// </summary>
        public ISpatialReference SpatialReference
        {
            get
            {
                return _spatialReferenceParam.DefaultSpatialReference;
            }
            set
            {
                ISpatialReference oldSR = SpatialReference;
                ISpatialReference newSR = value;

                // ISpatialReference is an interface, so != is reference equality here; a different
                // object describing the same system still counts as a change.
                if (oldSR != newSR)
                {
                    this.ResetValue("SpatialReference");
                    _spatialReferenceParam.DefaultSpatialReference = value;
                    // The info dictionary is refreshed before the three properties below are
                    // reset, so bindings read the new dictionary along with the new name.
                    UpdateSpatialRefInfo();
                    {
                        string[] properties = new string[] { "SpatialReference", "SpatialReferenceName", "SpatialReferenceInfo" };
                        this.ResetValueWithChanges(properties);
                    }
                }
            }
        }

        private void UpdateSpatialRefInfo()
        {
            // A null reference leaves the previous dictionary in place.
            if (_spatialReferenceParam.DefaultSpatialReference != null)
                SpatialReferenceInfo = Parameter.GetCheckedSpatialRefInfo(_spatialReferenceParam);
        }

        public IDictionary<string, string> SpatialReferenceInfo
        {
            get { return _spatialRefInfo; }
            private set
            {
                // Compared by reference, so only assigning a different dictionary instance raises
                // the notification.
                if (_spatialRefInfo != value)
                {
                    _spatialRefInfo = value;
                    this.NotifyPropertyChanged("SpatialReferenceInfo");
                }
            }
        }

        public ICommand SetSpatialReferenceCommand
        {
            get
            {
                // Built on first access and cached in _setSpatialReferenceCmd, so every binding
                // gets the same command instance.
                return _setSpatialReferenceCmd ?? (_setSpatialReferenceCmd = new RelayCommand(
                    (p) =>
                    {
                        // Any command parameter that is not a Tuple<Object, Object> leaves tuple
                        // null, and the command does nothing.
                        Tuple<Object, Object> tuple = p as Tuple<Object, Object>;
                        // The loop body ends in break, so it runs at most once.
                        while (tuple != null)
                        {
                            // params first object is the ISpatialReference to indicate end-user choice for SR, 2nd object indicates the 'by' type setting SR
                            ISpatialReference spatialRef = tuple.Item1 as ISpatialReference;
                            // The unboxing cast throws InvalidCastException unless Item2 is a
                            // boxed SpatialReferenceChangedByType.
                            SpatialReferenceChangedByType byType = (SpatialReferenceChangedByType)tuple.Item2;
                            SpatialReference = spatialRef;
                            // The popup closes whether or not the chosen reference differed from
                            // the current one.
                            IsMapSpatialReferencesPopupOpen = false;
                            break;
                        }
                    }));
            }
        }
    }
}
