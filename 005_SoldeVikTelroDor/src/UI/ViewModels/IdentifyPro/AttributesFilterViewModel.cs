/*
 * Holds the state of an attribute filter panel: a free-text filter, a set of field filter types
 * toggled by a command, and display labels that fall back to defaults when empty. Changing the
 * text or the type set raises FilterChanged so listeners can reapply filtering, and usage is
 * recorded through StatisticsManager. The toggle command does nothing while
 * CanFilterByAttributeType is false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
	public class AttributesFilterViewModel : BaseViewModel
	{
		private readonly IList<FieldFilterType> _availableFilterTypes = new List<FieldFilterType>();

		public event EventHandler FilterChanged;

		private bool _canFilterByAttributeType = true;
		private string _textFilter;
		private string _textFilterDescription;
		private string _textFilterWatermark;
		private ICommand _setFieldTypeFilterCommand;

		// The fields filter's defaults (FieldsFilterViewModel)
		private const string FilterTextDescriptionDefaultValue = "Filter";
		private const string FilterTextWatermarkDefaultValue = "Search...";

		public string TextFilter
		{
			get => _textFilter;
			set
			{
				// When SetProperty reports no change, nothing is recorded and FilterChanged does
				// not fire.
				if (!SetProperty(ref _textFilter, value, nameof(TextFilter)))
					return;

				// Only non-empty text is recorded, but clearing the filter still raises
				// FilterChanged.
				if (!string.IsNullOrEmpty(value))
				{
					StatisticsManager.SetValue(nameof(TextFilter), StatisticsPropertyType.AttributeFilter, nameof(TextFilter));
					StatisticsManager.CommitProperties(nameof(TextFilter));
				}

				RaiseFilterChanged();
			}
		}

		public string TextFilterDescription
		{
			get => string.IsNullOrEmpty(_textFilterDescription) ? FilterTextDescriptionDefaultValue : _textFilterDescription;
			set => SetProperty(ref _textFilterDescription, value, nameof(TextFilterDescription));
		}

		public string TextFilterWatermark
		{
			get => string.IsNullOrEmpty(_textFilterWatermark) ? FilterTextWatermarkDefaultValue : _textFilterWatermark;
			set => SetProperty(ref _textFilterWatermark, value, nameof(TextFilterWatermark));
		}

		public bool CanFilterByAttributeType
		{
			get => _canFilterByAttributeType;
			set => SetProperty(ref _canFilterByAttributeType, value, nameof(CanFilterByAttributeType));
		}

		public IList<FieldFilterType> FilterTypes => _availableFilterTypes;

		/// <summary>
		/// Created on first access and cached by ??=, so bindings always get the same command.
		/// </summary>
		public ICommand SetFieldTypeFilterCommand => _setFieldTypeFilterCommand ??= new RelayCommand2(p =>
		{
			if (!CanFilterByAttributeType)
				return;

			try
			{
				// A parameter of another type makes the cast throw; the finally block still
				// commits statistics.
				var filter = (FieldFilterType)p;
				// Toggles the type: present means removed, absent means added, and only additions
				// are recorded.
				if (_availableFilterTypes.Contains(filter))
				{
					_availableFilterTypes.Remove(filter);
				}
				else
				{
					_availableFilterTypes.Add(filter);
					StatisticsManager.SetValue(nameof(SetFieldTypeFilterCommand), StatisticsPropertyType.AttributeFilter, filter);
				}

				// The list is changed in place, so its reference stays the same and bindings need
				// this explicit notification.
				OnPropertyChanged(nameof(FilterTypes));
				RaiseFilterChanged();
			}
			finally
			{
				StatisticsManager.CommitProperties(nameof(SetFieldTypeFilterCommand));
			}
		});

		public bool ShowHiddenItems { get; } = false;

		private void RaiseFilterChanged()
		{
			// Copying to a local keeps an unsubscribe between the null check and the call from
			// causing a null invocation.
			var handler = FilterChanged;
			if (handler is null)
				return;

			handler(this, EventArgs.Empty);
		}
	}
}
