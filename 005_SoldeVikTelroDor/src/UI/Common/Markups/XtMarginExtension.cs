/*
 * Turns one, two or four margin values given in XAML into a Thickness for a FrameworkElement's
 * Margin. The shorter constructors pass their values on to the four-value one. That constructor
 * rejects nulls and stores each side after ProcessValue turns numeric text into a double.
 * ProvideValue writes the four sides into ThicknessHelper's margin properties on the target
 * element, then builds the Thickness by reading those properties back.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;

namespace SoldeVik.TelroDor.UI.Common.Markups;

#pragma warning disable SA1649
#pragma warning disable SA1629
/// <summary>Provides easy access to any <see cref="ThicknessHelper"/> properties.</summary>
[MarkupExtensionReturnType(typeof(Thickness))]
public sealed class XtMarginExtension : MarkupExtension
{
    private const string DynamicResourceKeyPropertyName = "ResourceKey";
    private readonly object _left;
    private readonly object _right;
    private readonly object _top;
    private readonly object _bottom;

    /// <see cref="XtMarginExtension(object,object,object,object)"/>
    /// <example><c>{margin="10"}</c> Define the same value for left, top, right and bottom.</example>
    public XtMarginExtension(object all)
        : this(all, all)
    {
    }

    /// <see cref="XtMarginExtension(object,object,object,object)"/>
    /// <example><c>{margin="10 20"}</c> Define separately for left/right and top/bottom.</example>
    public XtMarginExtension(object leftRight, object topBottom)
        : this(leftRight, topBottom, leftRight, topBottom)
    {
    }

    /// <summary>Provides easy access to any <see cref="ThicknessHelper"/> dependency properties.</summary>
    /// <remarks>
    /// <para /><c>{margin="10 20 30 40"}</c>
    /// </remarks>
    public XtMarginExtension(object left, object top, object right, object bottom)
    {
        // Each side is checked in turn, so the exception names only the first null argument, in
        // the order left, top, right, bottom.
        if (left is null)
        {
            throw new ArgumentNullException(nameof(left));
        }
        else if (top is null)
        {
            throw new ArgumentNullException(nameof(top));
        }
        else if (right is null)
        {
            throw new ArgumentNullException(nameof(right));
        }
        else if (bottom is null)
        {
            throw new ArgumentNullException(nameof(bottom));
        }

        // Values whose text is not a number are kept as the same object and handed to SetValue
        // unchanged.
        _left = ProcessValue(left);
        _top = ProcessValue(top);
        _right = ProcessValue(right);
        _bottom = ProcessValue(bottom);
    }

    /// <inheritdoc />
    public override object? ProvideValue(IServiceProvider serviceProvider)
    {
        if (serviceProvider.GetService(typeof(System.Windows.Markup.IProvideValueTarget)) is not IProvideValueTarget service)
        {
            return null;
        }

        // Any target other than the Margin property of a FrameworkElement yields null, and no
        // ThicknessHelper values are set.
        if (service.TargetObject is not FrameworkElement element)
        {
            return null;
        }
        else if (service.TargetProperty is not DependencyProperty property || property != FrameworkElement.MarginProperty)
        {
            return null;
        }
        else
        {
            // These writes must come before the reads below, because the Thickness is built from
            // the attached properties and not from the stored fields.
            element.SetValue(ThicknessHelper.MarginLeftProperty, _left);
            element.SetValue(ThicknessHelper.MarginRightProperty, _right);
            element.SetValue(ThicknessHelper.MarginTopProperty, _top);
            element.SetValue(ThicknessHelper.MarginBottomProperty, _bottom);

            return new Thickness(
                ThicknessHelper.GetMarginLeft(element),
                ThicknessHelper.GetMarginTop(element),
                ThicknessHelper.GetMarginRight(element),
                ThicknessHelper.GetMarginBottom(element));
        }
    }

    private object ProcessValue(object value)
    {
        // The value's string form is parsed with the current culture. For example, "10" becomes
        // 10.0, while text that does not parse returns the original object.
        if (value is null || !double.TryParse($"{value}", out var number))
        {
            return value;
        }

        return number;
    }
}
