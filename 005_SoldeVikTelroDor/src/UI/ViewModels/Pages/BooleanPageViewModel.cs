/*
 * Exposes one boolean parameter to a page view as a label, a checked value and an enabled flag.
 * Value and Enabled are not stored here: they read from and write to the parameter, and any change
 * the parameter reports is raised again as a change of every property.
 */
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.MahApps.Metro;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
	public class BooleanPageViewModel : ParameterPageViewModel
	{
		#region Private Fields

		private string _label;
		private readonly IBooleanParameter _booleanParameter;

		#endregion

		#region Constructors

		public BooleanPageViewModel(IBooleanParameter parameter, bool defaultValue = true) : base(parameter)
		{
			Label = parameter.Title;
			_booleanParameter = parameter;
			// This runs after the parameter is stored because the Value setter writes through to
			// it. It overwrites whatever the parameter held with the default, which is true unless
			// the caller passes one.
			Value = defaultValue;

			parameter.PropertyChanged += ParameterPropertyChanged;
		}

		private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// An empty property name tells bindings that all properties may have changed, so Value
			// and Enabled are read again whichever parameter property changed.
			RaisePropertyChanged(string.Empty);
		}
		#endregion

		#region Properties

		private IBooleanParameter BooleanParameter => _booleanParameter;

		public string Label
		{
			get { return _label; }
			set
			{
				RaisePropertyChanging(nameof(Label));
				_label = value;
				RaisePropertyChanged(nameof(Label));
			}
		}

		public bool Value
		{
			// This reads false when the parameter is null or GetValue returns anything but true.
			get { return BooleanParameter?.GetValue() == true; }
			set
			{
				RaisePropertyChanging(nameof(Value));
				BooleanParameter?.SetValue(value);
				RaisePropertyChanged(nameof(Value));
			}
		}

		public bool Enabled
		{
			get { return BooleanParameter?.Enabled == true; }
			set
			{
				RaisePropertyChanging(nameof(Enabled));
				BooleanParameter?.SetEnabled(value);
				RaisePropertyChanged(nameof(Enabled));
			}
		}

		#endregion

		#region  IDisposable

		protected override void Dispose(bool disposing)
		{
			if (BooleanParameter != null)
				BooleanParameter.PropertyChanged -= ParameterPropertyChanged;

			base.Dispose(disposing);
		}

		#endregion
	}
}
