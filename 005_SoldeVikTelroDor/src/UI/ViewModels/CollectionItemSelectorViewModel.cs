/*
 * Presents a dictionary parameter's entries in a UI for choosing one of them, and passes the
 * parameter's display text straight through. The selected value can only be set to one of the
 * dictionary's keys. The view model listens to the parameter's PropertyChanged event and re-raises
 * a notification of its own when Enabled changes. Dispose removes that handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	public class CollectionItemSelectorViewModel : ControlViewModelBase
	{
		private readonly string ValuesParameterPropertyName;

		private readonly DictionaryParameter _parameter;

		private bool _showItemsToolTip;

		public CollectionItemSelectorViewModel(DictionaryParameter param)
		{
			ValuesParameterPropertyName = ReflectionNameHelper.GetMemberNameWithArg((DictionaryParameter d) => d.Values);
			_showItemsToolTip = true;
			_parameter = param ?? throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61952));
			// While this handler is attached, the parameter holds a reference to this view model;
			// Dispose is where it is detached.
			_parameter.PropertyChanged += ParameterPropertyChanged;
		}

		private void ParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Enabled changes are relayed; any other parameter property change raises nothing
			// here.
			if (e.PropertyName == PropertyNames2.Parameter.Enabled)
			{
				OnPropertyChanged(StringResourceDecoder.Decrypt("", 58540));
			}
		}

		public string GroupName => _parameter.Category;

		public string DisplayName => _parameter.DisplayName;

		public string Label => _parameter.Label;

		public string Tooltip => _parameter.Tooltip;

		public string Watermark => _parameter.Label;

		public bool Enabled
		{
			get
			{
				return _parameter.Enabled;
			}
			set
			{
				_parameter.Enabled = value;
			}
		}

		public bool Complete
		{
			get
			{
				// Validation errors make it incomplete; an Optional parameter is complete even
				// when empty; any other kind also needs IsEmpty2 to be false.
				if (HasErrors)
				{
					return false;
				}
				if (_parameter.Kind == ParameterType.Optional)
				{
					return true;
				}
				return !_parameter.IsEmpty2;
			}
		}

		public string Value
		{
			get
			{
				return _parameter.Value;
			}
			set
			{
				// A value that is not a key in Values is ignored, and so is the current value, so
				// notifications fire only on an actual change.
				if (!_parameter.Values.ContainsKey(value))
				{
					return;
				}
				if (string.Equals(_parameter.Value, value))
				{
					return;
				}
				OnPropertyChanging(StringResourceDecoder.Decrypt("", 59919));
				_parameter.Value = value;
				OnPropertyChanged(StringResourceDecoder.Decrypt("", 59919));
			}
		}

		/// <summary>
		/// The projection is lazy: each enumeration reads Values again and builds a new item for
		/// every key/value pair.
		/// </summary>
		public IEnumerable<CollectionUIItem> ValuesUIItems => from x in _parameter.Values
			select new CollectionUIItem(x.Key, x.Value);

		public bool ShowItemsToolTip
		{
			get
			{
				return _showItemsToolTip;
			}
			set
			{
				if (value == _showItemsToolTip)
				{
					return;
				}
				OnPropertyChanging(StringResourceDecoder.Decrypt("", 59711));
				_showItemsToolTip = value;
				OnPropertyChanged(StringResourceDecoder.Decrypt("", 59711));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (IsDisposed)
			{
				return;
			}
			// When disposing is false, the method returns without detaching the handler or calling
			// the base Dispose.
			if (!disposing)
			{
				return;
			}
			_parameter.PropertyChanged -= ParameterPropertyChanged;
			base.Dispose(disposing);
		}
	}
}
