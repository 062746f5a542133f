/*
 * Backs a checklist of layer properties to copy. Each property known to the clipboard singleton is
 * wrapped once, in a static array, in a LayerPropertyViewModel that carries a check flag. The
 * select-all, invert and deselect-all commands each first increment a usage counter under one
 * shared statistics name and then apply their action to every item in Properties. Properties falls
 * back to the shared static wrappers until another sequence is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SoldeVik.Mvvm.Commands;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    internal sealed class CopyLayerPropertiesViewModel : BaseViewModel
    {
        /// <summary>
        /// Built once per type, so any instances left on the default list share the same wrapper
        /// objects and their check states.
        /// </summary>
        public static readonly IEnumerable<LayerPropertyViewModel> AllKnownProperties =
            PropertyClipboard.Instance.KnownProperties.Select(x => new LayerPropertyViewModel(x)).ToArray();

        private const string StatisticsName = "CopyLayerProperties";

        private IEnumerable<LayerPropertyViewModel>? _properties;

        public CopyLayerPropertiesViewModel()
        {
            SelectAllCommand =
                RelayCommand.Create(
                    () =>
                    {
                        StatisticsManager.IncreaseValue(StatisticsName,
                            StatisticsPropertyType.SelectAll);
                        EnumerateProperties(x => x.IsChecked = true);
                    });
            InvertSelectionCommand =
                RelayCommand.Create(
                    () =>
                    {
                        StatisticsManager.IncreaseValue(StatisticsName,
                            StatisticsPropertyType.InvertSelection);
                        EnumerateProperties(x => x.IsChecked = !x.IsChecked);
                    });
            DeselectAllCommand =
                RelayCommand.Create(
                    () =>
                    {
                        StatisticsManager.IncreaseValue(StatisticsName,
                            StatisticsPropertyType.DeselectAll);
                        EnumerateProperties(x => x.IsChecked = false);
                    });
        }

        public string Title => TelroDor.Properties.Resources.XCopyLayerPropertyWindowTitle;

        public string Label => TelroDor.Properties.Resources.XCopyLayerPropertyWindowLabel;

        public IEnumerable<LayerPropertyViewModel> Properties
        {
            // The null-coalescing assignment also means that assigning null later makes the next
            // read fall back to the static list.
            get => _properties ??= AllKnownProperties;
            set => _properties = value;
        }

        public ICommand SelectAllCommand { get; }

        public ICommand DeselectAllCommand { get; }

        public ICommand InvertSelectionCommand { get; }

        private void EnumerateProperties(Action<LayerPropertyViewModel> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var properties = Properties;

            if (properties == null)
            {
                return;
            }

            // ToList evaluates the sequence once, so a lazily computed Properties is enumerated a
            // single time for each command.
            foreach (var p in properties.ToList())
            {
                action(p);
            }
        }

        public class LayerPropertyViewModel : BaseViewModel
        {
            private bool _isChecked;

            public LayerPropertyViewModel(MapPropertyBase layerProperty)
            {
                Property = layerProperty;
            }

            public string Name => Property.Name;

            public string Caption => Property.Caption;

            public bool IsChecked
            {
                get => _isChecked;
                set
                {
                    // An equal value returns early without notifications, so select-all on items
                    // that are already checked raises no events.
                    if (value == _isChecked)
                    {
                        return;
                    }

                    // Changing is raised while the old value is still stored, and Changed is
                    // raised after the new one is set.
                    OnPropertyChanging(nameof(IsChecked));
                    _isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }

            public MapPropertyBase Property { get; }
        }
    }
}
