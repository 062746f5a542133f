/*
 * Presents an extent chooser for one extent parameter. It builds an extent control from the map
 * source and the parameter and registers it as a child. The error text and every display switch
 * are read from or written to that control, so a setting made on the page, such as hiding the
 * full-extent option, takes effect on the control itself.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Internal.Geometry;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using Gma.System.MouseKeyHook;
using System;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class ExtentPageViewModel : ParameterPageViewModel
    {
        #region Constructors

        public ExtentPageViewModel(IMapSource mapSource, ExtentParameter extentParameter)
            : base(extentParameter)
        {
            _extentControl = new ExtentControlViewModel(mapSource, extentParameter);
            ChildViewModels.Add(_extentControl);
        }
        #endregion Constructors

        #region Private Fields

        private ExtentControlViewModel _extentControl;
        #endregion Private Fields

        #region Public Boolean Properties

        public override ControlViewModelBase DataContextViewModel => _extentControl;

        public override string Error => _extentControl.Error;

        /// <summary>
        /// Both conditions are required: no page-level error and a valid control. If either fails,
        /// the page stays incomplete.
        /// </summary>
        public override bool Complete => !HasError && _extentControl.IsValid;
        protected override void Dispose(bool disposing)
        {
            // The child is disposed only on an explicit dispose of a page not yet marked disposed;
            // base cleanup runs in every case.
            if (!IsDisposed && disposing && _extentControl != null)
                _extentControl?.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// These are plain pass-throughs. The control holds the values, so reading after setting
        /// returns whatever the control stored.
        /// </summary>
        public bool UseExtent { get => _extentControl.UseExtent; set => _extentControl.UseExtent = value; }

        public bool ShowCustomOption { get => _extentControl.ShowCustomOption; set => _extentControl.ShowCustomOption = value; }

        public bool ShowFullOption { get => _extentControl.ShowFullOption; set => _extentControl.ShowFullOption = value; }

        public bool ShowCurrentOption { get => _extentControl.ShowCurrentOption; set => _extentControl.ShowCurrentOption = value; }

        public bool ShowLayerOrDatasetOption { get => _extentControl.ShowLayerOrDatasetOption; set => _extentControl.ShowLayerOrDatasetOption = value; }
        public bool ShowUseExtentOption { get => _extentControl.ShowUseExtentOption; set => _extentControl.ShowUseExtentOption = value; }
        public string UseExtentTooltip { get => _extentControl.UseExtentTooltip; set => _extentControl.UseExtentTooltip = value; }
        #endregion
    }
}
