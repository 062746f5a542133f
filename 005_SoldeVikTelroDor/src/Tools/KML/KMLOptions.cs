/*
 * Holds the option sets that KML export reads: extrusion settings, label point settings and common
 * settings. KmlExtrudeOptions and KmlCommonOptions raise PropertyChanged only when a setter
 * actually changes the stored value. Field names are compared ignoring case, so a change of case
 * alone is dropped. KmlExtrudeOptions also defines value equality over all six settings, with a
 * hash that agrees with it. KmlLabelPointOptions only holds values and sends no notifications.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Configurator.Configs;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.KML {
    /// <summary>
    /// Equality and the hash both read mutable fields. An instance whose properties change after it
    /// is put in a hash set, or used as a dictionary key, will no longer be found there.
    /// </summary>
    public sealed class KmlExtrudeOptions : INotifyPropertyChanged, IEquatable<KmlExtrudeOptions> {
        private bool _extrudeByField;
        /// <summary>
        /// Starts empty rather than null. A later set can still store null, which GetHashCode
        /// treats as empty.
        /// </summary>
        private string _fieldName = string.Empty;
        private double _extrudeValue;
        private bool _use3DView;
        private ExtrudeAltUnits _extrudeAltUnits;
        private ExtrudeAltMode _extrudeAltMode;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool ExtrudeByField {
            get { return _extrudeByField; }
            set {
                if (_extrudeByField != value) {
                    _extrudeByField = value;
                    NotifyPropertyChanged("ExtrudeByField");
                }
            }
        }

        /// <summary>
        /// A change of case only, for example from Height to HEIGHT, neither stores the new text
        /// nor raises the event, so the original spelling stays.
        /// </summary>
        public string FieldName {
            get { return _fieldName; }
            set {
                if (!string.Equals(_fieldName, value, StringComparison.OrdinalIgnoreCase)) {
                    _fieldName = value;
                    NotifyPropertyChanged("FieldName");
                }
            }
        }

        public double ExtrudeValue {
            get { return _extrudeValue; }
            set {
                if (_extrudeValue != value) {
                    _extrudeValue = value;
                    NotifyPropertyChanged("ExtrudeValue");
                }
            }
        }

        public bool Use3DView {
            get { return _use3DView; }
            set {
                if (_use3DView != value) {
                    _use3DView = value;
                    NotifyPropertyChanged("Use3DView");
                }
            }
        }

        public ExtrudeAltUnits ExtrudeAltUnits {
            get { return _extrudeAltUnits; }
            set {
                if (_extrudeAltUnits != value) {
                    _extrudeAltUnits = value;
                    NotifyPropertyChanged("ExtrudeAltUnits");
                }
            }
        }

        public ExtrudeAltMode ExtrudeAltMode {
            get { return _extrudeAltMode; }
            set {
                if (_extrudeAltMode != value) {
                    _extrudeAltMode = value;
                    NotifyPropertyChanged("ExtrudeAltMode");
                }
            }
        }

        /// <summary>
        /// Copies the delegate to a local first. A handler removed on another thread between the
        /// null check and the call therefore cannot cause a call on null.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public override bool Equals(object obj) {
            return Equals(obj as KmlExtrudeOptions);
        }

        /// <summary>
        /// Combines the hash of each setting with XOR. The name uses the case-insensitive comparer,
        /// so Height and HEIGHT hash alike, in line with Equals.
        /// </summary>
        public override int GetHashCode() {
            return _extrudeByField.GetHashCode()
                ^ StringComparer.OrdinalIgnoreCase.GetHashCode(_fieldName ?? string.Empty)
                ^ _extrudeValue.GetHashCode()
                ^ _use3DView.GetHashCode()
                ^ _extrudeAltUnits.GetHashCode()
                ^ _extrudeAltMode.GetHashCode();
        }

        /// <summary>
        /// Checks for null first, then for the same reference as a shortcut, then compares each
        /// setting in turn and returns false at the first difference. ExtrudeValue uses plain !=,
        /// so two separate instances that both hold NaN compare unequal. An instance is still equal
        /// to itself through the reference check.
        /// </summary>
        public bool Equals(KmlExtrudeOptions other) {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            if (ExtrudeByField != other.ExtrudeByField) {
                return false;
            }
            if (!string.Equals(FieldName, other.FieldName, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }
            if (ExtrudeValue != other.ExtrudeValue) {
                return false;
            }
            if (Use3DView != other.Use3DView) {
                return false;
            }
            if (ExtrudeAltUnits != other.ExtrudeAltUnits) {
                return false;
            }
            if (ExtrudeAltMode != other.ExtrudeAltMode) {
                return false;
            }
            return true;
        }
    }

    public sealed class KmlLabelPointOptions {
        private bool _add;
        private bool _hide;
        private KmlLabelPointLocation _location;

        /// <summary>
        /// A new instance adds label points at the feature location and leaves them visible, since
        /// Hide keeps its default of false.
        /// </summary>
        public KmlLabelPointOptions() {
            _add = true;
            _location = KmlLabelPointLocation.FEATURE;
        }

        public bool Add {
            get { return _add; }
            set { _add = value; }
        }

        public bool Hide {
            get { return _hide; }
            set { _hide = value; }
        }
        
        public KmlLabelPointLocation Location {
            get { return _location; }
            set { _location = value; }
        }
    }

    /// <summary>
    /// Unlike the extrude options, this class defines no equality of its own, so two instances
    /// compare by reference.
    /// </summary>
    public sealed class KmlCommonOptions : INotifyPropertyChanged {
        private bool _extrude;
        private bool _showlabels;
        private bool _createFoldersByField;
        private bool _useBound;
        private bool _bySelection;
        private KmlLabelByType _labelingType;
        private string _labelField = string.Empty;
        private string _classField = string.Empty;
        private KmlImgFormat _imageFormat;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Extrude {
            get { return _extrude; }
            set {
                if (_extrude != value) {
                    _extrude = value;
                    NotifyPropertyChanged("Extrude");
                }
            }
        }

        public bool CreateLabels {
            get { return _showlabels; }
            set {
                if (_showlabels != value) {
                    _showlabels = value;
                    NotifyPropertyChanged("CreateLabels");
                }
            }
        }

        public bool CreateFoldersByField {
            get { return _createFoldersByField; }
            set {
                if (_createFoldersByField != value) {
                    _createFoldersByField = value;
                    NotifyPropertyChanged("CreateFoldersByField");
                }
            }
        }

        public bool UseBound {
            get { return _useBound; }
            set {
                if (_useBound != value) {
                    _useBound = value;
                    NotifyPropertyChanged("UseBound");
                }
            }
        }

        public bool BySelection {
            get { return _bySelection; }
            set {
                if (_bySelection != value) {
                    _bySelection = value;
                    NotifyPropertyChanged("BySelection");
                }
            }
        }

        public KmlLabelByType LabelingType {
            get { return _labelingType; }
            set {
                if (_labelingType != value) {
                    _labelingType = value;
                    NotifyPropertyChanged("LabelingType");
                }
            }
        }

        /// <summary>
        /// Label and class field names are compared ignoring case, like FieldName above. A
        /// case-only change keeps the old spelling and raises no event.
        /// </summary>
        public string LabelField {
            get { return _labelField; }
            set {
                if (!string.Equals(_labelField, value, StringComparison.OrdinalIgnoreCase)) {
                    _labelField = value;
                    NotifyPropertyChanged("LabelField");
                }
            }
        }

        public string ClassField {
            get { return _classField; }
            set {
                if (!string.Equals(_classField, value, StringComparison.OrdinalIgnoreCase)) {
                    _classField = value;
                    NotifyPropertyChanged("ClassField");
                }
            }
        }

        public KmlImgFormat ImageFormat {
            get { return _imageFormat; }
            set {
                if (_imageFormat != value) {
                    _imageFormat = value;
                    NotifyPropertyChanged("ImageFormat");
                }
            }
        }

        /// <summary>
        /// Uses the same local copy of the delegate as KmlExtrudeOptions, for the same reason.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
