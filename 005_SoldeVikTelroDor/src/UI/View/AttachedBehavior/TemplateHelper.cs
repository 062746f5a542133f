/*
 * Makes a ContentPresenter rebuild its content from its DataTemplate whenever the attached
 * UpdateTrigger value changes, so a binding on the trigger can refresh templated content on
 * demand.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    public class TemplateHelper
    {
        public static readonly DependencyProperty UpdateTriggerProperty =
            DependencyProperty.RegisterAttached("UpdateTrigger", typeof(object), typeof(TemplateHelper),
                new PropertyMetadata(OnUpdateTriggerChanged));

        public static void OnUpdateTriggerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ContentPresenter contentPresenter)
            {
                return;
            }

            var template = (DataTemplate)contentPresenter.GetValue(ContentPresenter.ContentTemplateProperty);

            // Assigning the same template again would not count as a change, so it is cleared to
            // null first and then restored. Both writes are local values, so afterwards the
            // template is set locally on the presenter.
            contentPresenter.SetValue(ContentPresenter.ContentTemplateProperty, null);
            contentPresenter.SetValue(ContentPresenter.ContentTemplateProperty, template);
        }

        public static object GetUpdateTrigger(DependencyObject obj)
        {
            return obj.GetValue(UpdateTriggerProperty);
        }

        public static void SetUpdateTrigger(DependencyObject obj, object value)
        {
            obj.SetValue(UpdateTriggerProperty, value);
        }
    }
}
