using ArcGIS.Desktop.Framework.Contracts;
using System.Collections.Generic;
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// A readonly parameter viewmodel for displaying spatial reference information.
    /// </summary>
    public class SpatialReferenceReadOnlyViewModel : ParameterPageViewModel
    {
        private readonly SpatialReferenceParameter _spatialReferenceParam;
        private IDictionary<string, string> _spatialRefInfo;
        private string _tooltip;
        private string _watermark;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpatialReferenceReadOnlyViewModel"/> class.
        /// </summary>
        /// <param name="spatialReferenceParam"></param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public SpatialReferenceReadOnlyViewModel(SpatialReferenceParameter spatialReferenceParam) : base(Array.Empty<IParameter>())
        {
            _spatialReferenceParam = spatialReferenceParam ?? throw new ArgumentNullException(nameof(spatialReferenceParam));
        }

        /// <summary>
        /// Gets a value indicating whether... [complete].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [complete]; otherwise, <c>false</c>.
        /// </value>
        public override bool Complete
        {
            get
            {
                if (!VisibilityChanging)
                    return false;

                if (!IsSpatialReferenceNull)
                    return false;

                if (_spatialReferenceParam.ParameterType == ParameterType.Optional)
                    return true;

                return !_spatialReferenceParam.Required;
            }
        }

        /// <summary>
        /// Gets or sets the tooltip.
        /// </summary>
        /// <value>
        /// The tooltip.
        /// </value>
        public string Tooltip
        {
            get { return !string.IsNullOrEmpty(_tooltip) ? _tooltip : _spatialReferenceParam.Tooltip; }
            set { SetProperty(ref _tooltip, value); }
        }

        /// <summary>
        /// Gets or sets the watermark.
        /// </summary>
        /// <value>
        /// The watermark.
        /// </value>
        public string Watermark
        {
            get { return !string.IsNullOrEmpty(_watermark) ? _watermark : _spatialReferenceParam.Watermark; }
            set { SetProperty(ref _watermark, value); }
        }

        /// <summary>
        /// Gets or sets the spatial reference.
        /// </summary>
        /// <value>
        /// The spatial reference.
        /// </value>
        public ISpatialReference SpatialReference
        {
            get
            {
                return _spatialReferenceParam.SpatialReference;
            }
            set
            {
                if (SpatialReference == value)
                    return;
                NotifyPropertyChanging(nameof(SpatialReference));
                _spatialReferenceParam.SpatialReference = value;
                UpdateSpatialRefInfo();
                NotifyPropertiesChanged(new string[] { nameof(SpatialReference), nameof(SpatialReferenceName), nameof(Complete) });
            }
        }

        /// <summary>
        /// Gets the name of the spatial reference.
        /// </summary>
        /// <value>
        /// The name of the spatial reference.
        /// </value>
        public string SpatialReferenceName => SpatialReference?.Name ?? "None";

        /// <summary>
        /// Gets the spatial reference information.
        /// </summary>
        /// <value>
        /// The spatial reference information.
        /// </value>
        public IDictionary<string,string> SpatialReferenceInfo
        {
            get { return _spatialRefInfo; }
            private set
            {
                if (_spatialRefInfo == value)
                    return;
                _spatialRefInfo = value;
                NotifyPropertyChanged(nameof(SpatialReferenceInfo));
            }
        }

        private void UpdateSpatialRefInfo()
        {
            if (_spatialReferenceParam.SpatialReference is null)
                return;

            SpatialReferenceInfo = SpatialReferenceFormatter.GetSpatialReferenceInfo(_spatialReferenceParam);
        }

    }
}
