/*
 * Builds a one-way MultiBinding on an element's Visibility that takes chosen boolean properties of
 * an ancestor of type T and passes them, with an Or parameter, to a shared logical converter.
 * SetVisibilityBinding picks the child bindings from the switcher flags, and GetBinding creates
 * each one with a FindAncestor source.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View
{
    public static class VisibilityUtilities
    {
        private static IMultiValueConverter _visibleToCollapsedConverter;
        private static IMultiValueConverter _visibleToHiddenConverter;

        /// <summary>
        /// Created on first access and then cached, so every binding reuses one converter instance,
        /// with Visible as its TrueValue and Collapsed as its FalseValue.
        /// </summary>
        public static IMultiValueConverter VisibleToCollapsedConverter =>
            _visibleToCollapsedConverter ??= new MultiValueLogicalConverter()
            {
                TrueValue = Visibility.Visible,
                FalseValue = Visibility.Collapsed
            };

        public static IMultiValueConverter VisibleToHiddenConverter =>
            _visibleToHiddenConverter ??= new MultiValueLogicalConverter()
            {
                TrueValue = Visibility.Visible,
                FalseValue = Visibility.Hidden
            };

        public static void SetVisibilityBinding<T>(DependencyObject obj, VisibilitySwitcherType switcher, IMultiValueConverter converter)
        {
            // None removes whatever binding sits on Visibility, whichever attached property set
            // it.
            if (switcher == VisibilitySwitcherType.None)
            {
                BindingOperations.ClearBinding(obj, UIElement.VisibilityProperty);
                return;
            }

            // The Or parameter reaches the converter together with the child values, which are
            // added in the fixed order Focused, MouseOver, Selected.
            var binding = new MultiBinding
            {
                Converter = converter,
                ConverterParameter = LogicalOperationType.Or,
                Mode = BindingMode.OneWay
            };

            // Switcher is tested as a flag set, so Focused | Selected adds two child bindings, one
            // for IsFocused and one for IsSelected.
            if (switcher.HasFlag(VisibilitySwitcherType.Focused))
            {
                binding.Bindings.Add(GetBinding<T>(nameof(ListBoxItem.IsFocused)));
            }

            if (switcher.HasFlag(VisibilitySwitcherType.MouseOver))
            {
                binding.Bindings.Add(GetBinding<T>(nameof(ListBoxItem.IsMouseOver)));
            }

            if (switcher.HasFlag(VisibilitySwitcherType.Selected))
            {
                binding.Bindings.Add(GetBinding<T>(nameof(ListBoxItem.IsSelected)));
            }

            // SetBinding replaces any binding already on Visibility, so repeated calls never stack
            // bindings.
            BindingOperations.SetBinding(obj, UIElement.VisibilityProperty, binding);
        }

        public static Binding GetBinding<T>(string path)
        {
            var binding = new Binding(path);
            // The source is the nearest ancestor of type T, so the element must sit inside such an
            // ancestor for the path to resolve.
            binding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
            {
                AncestorType = typeof(T)
            };
            binding.Mode = BindingMode.OneWay;

            return binding;
        }
    }
}
