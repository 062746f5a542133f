/*
 * Lets XAML set one MouseBinding on any UIElement through an attached property, for example from a
 * style, where the read-only InputBindings collection cannot be assigned. The change callback
 * keeps the element's InputBindings in step with the property: the previous binding is removed and
 * the new one added, so assigning null only removes. Setting it on something that is not a
 * UIElement is ignored.
 */
using System.Windows;
using System.Windows.Input;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

/// <summary>
/// This supports WPF binding of mouse events to commands.
///
/// https://github.com/Esri/arcgis-pro-sdk/wiki/ProGuide-Customize-the-Pro-Ribbon#controlling-tools-through-binding
/// </summary>
public static class InputBindingsHelper
{
    public static readonly DependencyProperty MouseBindingProperty =
        DependencyProperty.RegisterAttached("MouseBinding", typeof(MouseBinding),
                typeof(InputBindingsHelper),
                new PropertyMetadata(null, (sender, e) =>
                {
                    if (sender is not UIElement { } element)
                    {
                        return;
                    }

                    InputBindingCollection inputBindings = element.InputBindings;

                    // Removal uses the old instance, so bindings added to InputBindings by other
                    // means stay untouched.
                    if (e.OldValue is MouseBinding { } oldMouseBinding)
                    {
                        inputBindings.Remove(oldMouseBinding);
                    }

                    if (e.NewValue is MouseBinding newMouseBinding)
                    {
                        _ = inputBindings.Add(newMouseBinding);
                    }
                }));

    public static MouseBinding GetMouseBinding(UIElement element)
    {
        return (MouseBinding)element.GetValue(MouseBindingProperty);
    }

    public static void SetMouseBinding(UIElement element, MouseBinding mouseBinding)
    {
        element.SetValue(MouseBindingProperty, mouseBinding);
    }
}
