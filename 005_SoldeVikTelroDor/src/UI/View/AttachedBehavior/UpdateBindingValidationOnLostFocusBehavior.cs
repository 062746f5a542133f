/*
 * Pushes a bound property's value to its source when the element loses focus, for bindings that
 * validate. On attach BoundPropertyName is resolved to a dependency property of the element's
 * runtime type. The LostFocus handler then reads the binding, resolves Default mode and trigger
 * from the property metadata, and calls UpdateSource only when the effective trigger is LostFocus
 * and the mode is TwoWay or OneWayToSource. If the name is empty or does not resolve, the handler
 * does nothing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    #region UpdateBindingValidationOnLostFocusBehavior

    internal sealed class UpdateBindingValidationOnLostFocusBehavior : BaseElementBehavior<FrameworkElement>
    {
        #region Properties

        public string BoundPropertyName { get; set; }

        #endregion

        #region Overrides of Behavior<T>

        protected override void OnCustomAttach()
        {
            if (!string.IsNullOrEmpty(BoundPropertyName))
            {
                // The element's runtime type is used both as owner and as target type for the
                // lookup.
                var descriptor = DependencyPropertyDescriptor.FromName(BoundPropertyName, AssociatedObject.GetType(), AssociatedObject.GetType(), true);
                if (descriptor != null)
                    _dp = descriptor.DependencyProperty;
            }
            AssociatedObject.LostFocus += AssociatedObject_LostFocus;
        }

        protected override void OnCustomDetach()
        {
            AssociatedObject.LostFocus -= AssociatedObject_LostFocus;
        }
        #endregion

        #region Methods

        private void AssociatedObject_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_dp == null)
                return;
            if (!BindingOperations.IsDataBound(AssociatedObject, _dp))
                return;
            var binding = BindingOperations.GetBinding(AssociatedObject, _dp);
            if (binding == null)
                return;
            // Bindings with none of the three validation flags set are left alone.
            if (binding.ValidatesOnDataErrors == false && binding.NotifyOnValidationError == false && binding.ValidatesOnExceptions == false)
                return;
            var updateSourceTrigger = binding.UpdateSourceTrigger;
            var mode = binding.Mode;
            // Default values are replaced from metadata; for TextBox.Text the metadata gives
            // LostFocus and two-way binding, so a plain Text binding qualifies.
            if (mode == BindingMode.Default || updateSourceTrigger == UpdateSourceTrigger.Default)
            {
                if (_dp.GetMetadata(AssociatedObject) is FrameworkPropertyMetadata metadata)
                {
                    if(updateSourceTrigger == UpdateSourceTrigger.Default)
                        updateSourceTrigger = metadata.DefaultUpdateSourceTrigger;
                    if (mode == BindingMode.Default)
                    {
                        // If the property does not bind two-way by default, mode stays Default and
                        // fails the mode check below.
                        if (metadata.BindsTwoWayByDefault)
                            mode = BindingMode.TwoWay;
                    }
                }
            }
            if (updateSourceTrigger != UpdateSourceTrigger.LostFocus)
                return;
            if (mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource)
            {
                var bindingExpression = BindingOperations.GetBindingExpression(AssociatedObject, _dp);
                if (bindingExpression != null)
                    bindingExpression.UpdateSource();
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Stays null unless BoundPropertyName resolved at attach.
        /// </summary>
        private DependencyProperty _dp;
        #endregion
    }

    #endregion
}
