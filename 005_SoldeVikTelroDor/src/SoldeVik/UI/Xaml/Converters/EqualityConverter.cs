/*
 * Reports as a bool whether the bound value is the parameter, negated when Invert is set;
 * converting back throws.
 */
using System;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.UI.Xaml.Converters
{
  internal sealed class EqualityConverter
    : IValueConverter
  {
    private bool invert;

    public bool Invert
    {
      get
      {
        return invert;
      }
      set
      {
        invert = value;
      }
    }

    public object Convert(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d
    )
    {
      // Object == compares references, so two separately boxed 5s count as unequal.
      return invert
        ? a != c
        : a == c;
    }

    public object ConvertBack(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d
    )
    {
      throw new NotSupportedException();
    }
  }
}
