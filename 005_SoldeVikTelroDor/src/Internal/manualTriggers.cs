/*
 * Supplies two WPF helpers: a converter that picks one of two Visibility values by comparing a
 * value's string form with the parameter, and a template selector base whose sealed SelectTemplate
 * asks SelectTemplateCore first and falls back to the base selection on null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// A converter that converts an object to <see cref="VisibleValue"/>
  /// when its string form equals the parameter and to <see cref="CollapsedValue"/> otherwise.
  /// </summary>
  internal sealed class ParameterVisibilityConverter : ConverterBase<object, Visibility>
  {
    private Visibility? visibleValue;
    private Visibility? collapsedValue;

    public Visibility VisibleValue
    {
      get
      {
        // Unset, this yields default(Visibility), which is Visibility.Visible.
        return visibleValue.GetValueOrDefault();
      }
      set
      {
        visibleValue = value;
      }
    }

    public Visibility CollapsedValue
    {
      get
      {
        return collapsedValue.GetValueOrDefault( Visibility.Collapsed );
      }
      set
      {
        collapsedValue = value;
      }
    }
    protected override Visibility Convert( object a, string b )
    {
      // The match is ordinal and case-sensitive, and a null value always gets CollapsedValue, so
      // value 3 with parameter "3" gives VisibleValue but "03" does not.
      return 
        ( a != null
          && string.Equals( a.ToString(), b )
        )
        ? this.VisibleValue : this.CollapsedValue;
    }

    protected override object ConvertBack( Visibility a, string b )
    {
      throw new NotSupportedException();
    }
  }

  internal abstract class DataTemplateSelectorBase : DataTemplateSelector
  {
    public sealed override DataTemplate SelectTemplate(
      object a,
      System.Windows.DependencyObject b
    )
    {
      return (
        SelectTemplateCore( a, b )
        ?? base.SelectTemplate( a, b )
      );
    }

    protected abstract DataTemplate SelectTemplateCore(
      object item,
      System.Windows.DependencyObject container
    );
  }
}
