/*
 * Holds two generic page view models for enum-valued parameters. The first shows the enum as a
 * boolean choice: it hands its control the enum value that counts as true and an optional value
 * for false. The second shows the enum as a value list and forwards error, warning and
 * completeness to its control. Each page registers its control as a child and disposes it along
 * with the page.
 */
using ArcGIS.Desktop.Framework.Contracts;
using System.Xml.Serialization;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
	public class EnumAsBooleanPageViewModel<TEnum> : ParameterPageViewModel where TEnum : struct
	{
		#region Constructors

		public EnumAsBooleanPageViewModel(EnumValueParameter<TEnum> booleanParameter, TEnum trueValue, TEnum? defaultFalseValue = null)
			: base(booleanParameter)
		{
			BooleanParameter = booleanParameter;
			// The label starts as the parameter's label but can be replaced afterwards without
			// changing the parameter.
			Label = BooleanParameter.Label;
			ControlVM = new EnumAsBooleanControlViewModel<TEnum>(BooleanParameter, trueValue, defaultFalseValue);
			ChildViewModels.Add(ControlVM);
		}

		#endregion Constructors

		#region Public Properties

		public EnumAsBooleanControlViewModel<TEnum> ControlVM { get; }

		public EnumValueParameter<TEnum> BooleanParameter { get; }

		protected override void Dispose(bool disposing)
        {
			if (!IsDisposed && disposing)
				ControlVM?.Dispose();

			base.Dispose(disposing);
        }

		private string _label;

		public string Label
		{
			get => _label;
			set
			{
				SetProperty(ref _label, value);
				NotifyPropertyChanged();
			}
		}

		public bool Enabled
		{
			// This reports false while no parameter is present. The setter writes straight to the
			// parameter, so the enabled state lives there, not in this page.
			get => BooleanParameter?.Enabled ?? false;
			set
			{
				BooleanParameter.Enabled = value;
				NotifyPropertyChanged();
			}
		}
        #endregion Public Properties
    }

	public class EnumValuePageViewModel<TEnum> : ParameterPageViewModel where TEnum : struct
	{
		#region Constructors

		public EnumValuePageViewModel(EnumValueParameter<TEnum> enumValueParameter)
			: base(enumValueParameter)
		{
			_enumValueControl = new EnumValueControlViewModel<TEnum>(Parameter as EnumValueParameter<TEnum>);
			ChildViewModels.Add(_enumValueControl);
		}

		#endregion Constructors

		#region Public Fields

		private readonly EnumValueControlViewModel<TEnum> _enumValueControl;

		public bool ShowItemsToolTip
		{
			get => _enumValueControl.ShowItemsToolTip;
			set => _enumValueControl.ShowItemsToolTip = value;
		}

		public override string Error => _enumValueControl.Error;

		public override string Warning => _enumValueControl.Warning;

		/// <summary>
		/// Completion requires both no page error and a complete control.
		/// </summary>
		public override bool Complete => !HasError && _enumValueControl.Complete;

		public override ControlViewModelBase DataContextViewModel => _enumValueControl;

		protected override void Dispose(bool disposing)
        {
			if (!IsDisposed && disposing)
				_enumValueControl?.Dispose();

			base.Dispose(disposing);
        }

		#endregion
	}
}
