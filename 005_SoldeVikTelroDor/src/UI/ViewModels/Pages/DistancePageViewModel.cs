/*
 * Hosts a distance control for one numeric parameter and keeps it refreshed. Any property change
 * on the parameter, or a change reported by a dependent data source parameter, makes the control
 * re-announce all of its properties. Dispose detaches the property handler and then disposes the
 * control.
 */
using System.ComponentModel;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public class DistancePageViewModel : ParameterPageViewModel
	{
		#region Private Fields

		private readonly DistanceControlViewModel _distanceControl;

		#endregion

		#region Constructors

		public DistancePageViewModel(INumericParameter distanceParameter)
			: base(distanceParameter)
		{
			_distanceControl = new DistanceControlViewModel(Parameter as INumericParameter);
			ChildViewModels.Add(_distanceControl);
			((INumericParameter)Parameter).PropertyChanged += DistancePageViewModel_PropertyChanged;
			((INumericParameter)Parameter).AddDependentParameterListener(DistancePageViewModel_DependentParameterChanged);
		}

		private void DistancePageViewModel_DependentParameterChanged(IToolParameter parameter)
		{
			// Dependent changes from other parameter kinds are ignored; only data source
			// parameters trigger a refresh.
			if (!(parameter is IDataSourceParameter))
				return;

			_distanceControl.NotifyPropertyChanged(string.Empty);
		}

		private void DistancePageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			_distanceControl.NotifyPropertyChanged(string.Empty);
		}

		#endregion Constructors

		#region Public Properties
		public override ControlViewModelBase DataContextViewModel => _distanceControl;

		public override string Error => _distanceControl.Error;
		/// <summary>
		/// An optional parameter always counts as complete. A required one needs a non-null control
		/// value, so a required distance left empty blocks completion while an optional empty one
		/// does not.
		/// </summary>
		public override bool Complete => Parameter.ParameterType != ParameterType.Required || _distanceControl.Value != null;

		protected override void Dispose(bool disposing)
        {
			if (!IsDisposed && disposing)
			{
				((INumericParameter)Parameter).PropertyChanged -= DistancePageViewModel_PropertyChanged;
				_distanceControl?.Dispose();
			}

			base.Dispose(disposing);
        }

		public bool ShowLabel { get => _distanceControl.ShowLabel; set => _distanceControl.ShowLabel = value; }

		public bool ShowSlider { get => _distanceControl.ShowSlider; set => _distanceControl.ShowSlider = value; }

		#endregion
	}
}
