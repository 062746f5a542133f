/*
 * Keeps export choices and raises PropertyChanged whenever a notifying property's stored value
 * actually changes, so a bound view can stay in step. Each setter except AltitudeType's compares
 * the new value with the stored one first and returns without storing or notifying when they
 * match. The two field-name properties compare case-insensitively, and the others use plain
 * equality. AltitudeType stores every assignment without raising PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class KmlExportSettings : INotifyPropertyChanged
    {
        private bool createLabels = false;

        private bool createFoldersByField = false;

        private bool useBound = false;

        private bool bySelection = false;

        private SortBy labelingType;

        /// <summary>
        /// Starts empty rather than null. Assigning null stores it and notifies, because an empty
        /// string and null do not compare as equal.
        /// </summary>
        private string labelField = string.Empty;

        private string classField = string.Empty;

        private SoldeVik.TelroDor.Configurator.Configs.KmlImgFormat imageFormat;

        private KmlAltitudeType altitudeType;

        /// <summary>
        /// Its setter has no equality check and no OnPropertyChanged call, so subscribers receive
        /// no event for this property.
        /// </summary>
        public KmlAltitudeType AltitudeType
        {
            get { return altitudeType; }
            set { altitudeType = value; }
        }

        public bool CreateLabels
        {
            get { return createLabels; }
            set
            {
                if (createLabels != value)
                {
                    createLabels = value;
                    OnPropertyChanged("CreateLabels");
                }
            }
        }

        public bool CreateFoldersByField
        {
            get { return createFoldersByField; }
            set
            {
                if (createFoldersByField != value)
                {
                    createFoldersByField = value;
                    OnPropertyChanged("CreateFoldersByField");
                }
            }
        }

        public bool UseBound
        {
            get { return useBound; }
            set
            {
                if (useBound != value)
                {
                    useBound = value;
                    OnPropertyChanged("UseBound");
                }
            }
        }

        public bool BySelection
        {
            get { return bySelection; }
            set
            {
                if (bySelection != value)
                {
                    bySelection = value;
                    OnPropertyChanged("BySelection");
                }
            }
        }

        public SortBy LabelingType
        {
            get { return labelingType; }
            set
            {
                if (labelingType != value)
                {
                    labelingType = value;
                    OnPropertyChanged("LabelingType");
                }
            }
        }

        public string LabelField
        {
            get { return labelField; }
            set
            {
                // The comparison ignores case, so changing "Name" to "NAME" keeps the old spelling
                // and raises no event.
                if (!string.Equals(labelField, value, StringComparison.OrdinalIgnoreCase))
                {
                    labelField = value;
                    OnPropertyChanged("LabelField");
                }
            }
        }

        public string ClassField
        {
            get { return classField; }
            set
            {
                // Follows the same case-insensitive rule as LabelField, so a value that differs
                // only in case is dropped and no event is raised.
                if (!string.Equals(classField, value, StringComparison.OrdinalIgnoreCase))
                {
                    classField = value;
                    OnPropertyChanged("ClassField");
                }
            }
        }

        public SoldeVik.TelroDor.Configurator.Configs.KmlImgFormat ImageFormat
        {
            get { return imageFormat; }
            set
            {
                if (imageFormat != value)
                {
                    imageFormat = value;
                    OnPropertyChanged("ImageFormat");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate into a local first, so a subscriber removed after the null check
        /// cannot leave the invocation calling null. Event handlers run synchronously on the
        /// setter's thread.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }

            // The argument carries the property name as a literal string, which must match the
            // property's declared name for name-based listeners to react.
            handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
