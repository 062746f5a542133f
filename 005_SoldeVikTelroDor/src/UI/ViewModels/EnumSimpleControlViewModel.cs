using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    /// <summary>
    /// Data model for <see cref="T:SoldeVik.TelroDor.UI.Controls.EnumSimpleControl" />.
    /// </summary>
    public class EnumSimpleControlViewModel<TEnum> : ControlViewModelBase where TEnum : struct
    {
        private readonly List<EnumUIItem<TEnum>> _allItems;

        // Required
        protected EnumValueParameter<TEnum> _parameter;

        // Optional
        private string _label;
        private string _tooltip;
        private string _watermark;
        private bool _showLabel;

        private EnumUIItem<TEnum> _selectedItem;

        internal EnumSimpleControlViewModel(EnumValueParameter<TEnum> parameter)
        {
            SelectItemByEnterOrMouseLeftButtonCommand = new ActionDelegatingCommand(x => SelectedItem = (EnumUIItem<TEnum>)x);
            SelectedItem = AllItems[0]; //select default item
            _parameter = parameter;
        }

        #region Xaml

        /// <summary>
        /// Prefix <i>SelectItemByEnterOrMouseLeftButton</i>. Select item from editable combobox by hitting enter or left mouse click
        /// </summary>
        public ICommand SelectItemByEnterOrMouseLeftButtonCommand { get; }

        private bool _Visible;
        /// <summary>
        /// This property shall be set for UI presentation. Therefor not required for tool validation.
        /// </summary>
        public bool Visible
        { get => _Visible; set => _Visible = value; }

        /// <summary>
        /// Tooltip. If not set the tooltip of the parameter will be used.
        /// </summary>
        public string Tooltip
        {
            get
            {
                if (!String.IsNullOrEmpty(_tooltip))
                    return _tooltip;

                // Otherwise return the UIProperties item
                return _parameter.ToolTip;
            }
            set
            {
                if (value == Tooltip)
                    return;

                OnPropertyChanging(nameof(Tooltip));
                _tooltip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        /// <summary>
        /// Watermark. If not set the watermark of the parameter will be used.
        /// </summary>
        public string Watermark
        {
            get
            {
                if (!String.IsNullOrEmpty(_watermark))
                    return _watermark;

                // Otherwise return the UIProperties item
                return _parameter.Watermark;
            }
            set
            {
                if (value == Watermark)
                    return;

                OnPropertyChanging(nameof(Watermark));
                _watermark = value;
                OnPropertyChanged(nameof(Watermark));
            }
        }

        /// <summary>
        /// If the parameter is enabled.
        /// </summary>
        public bool Enabled => _parameter.Enabled;

        /// <summary>
        /// Lays between the model and UI. Read only.
        /// </summary>
        public EnumValueParameter<TEnum> Parameter => _parameter;

        #endregion Xaml common

        #region Optional parameters

        /// <summary>
        /// Label. If not set the display name of the parameter will be used.
        /// </summary>
        public string Label
        {
            get
            {
                if (!String.IsNullOrEmpty(_label))
                    return _label;

                // Otherwise return the UIProperties item
                return _parameter.DisplayName;
            }
            set
            {
                if (value == Label)
                    return;

                OnPropertyChanging(nameof(Label));
                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        /// <summary>
        /// If the label shall be shown in the tool UI
        /// </summary>
        public bool ShowLabel
        {
            get => _showLabel;
            set
            {
                if (value == _showLabel)
                    return;

                OnPropertyChanging(nameof(ShowLabel));
                _showLabel = value;
                OnPropertyChanged(nameof(ShowLabel));
            }
        }

        /// <summary>
        /// Combobox items.
        /// </summary>
        public ObservableCollection<EnumUIItem<TEnum>> AllItems => new ObservableCollection<EnumUIItem<TEnum>>(_allItems);

        /// <summary>
        /// Default selected item.
        /// </summary>
        public EnumUIItem<TEnum> SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
            }
        }

        #endregion
    }
}
