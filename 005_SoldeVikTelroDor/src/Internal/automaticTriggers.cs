using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// A converter that multiplies a value by a numeric parameter.
  /// </summary>
  /// <remarks>
  /// Values that are not a number or infinite are returned unchanged.
  /// </remarks>
  internal sealed class MultiplyConverter : ConverterBase<double, double>
  {
    protected override double Convert( double a, string b )
    {
      if ( double.IsNaN( a ) || double.IsInfinity( a ) )
        return a;

      double c = double.Parse( b, System.Globalization.CultureInfo.InvariantCulture );

      return a * c;
    }
  }

  /// <summary>
  /// A converter that converts a null or empty value to <see cref="FalseVisibility"/>
  /// and any other value to <see cref="Visibility.Visible"/>.
  /// </summary>
  /// <remarks>
  /// An inverting parameter makes a non-null value map to <see cref="FalseVisibility"/> instead.
  /// </remarks>
  internal sealed class VisibilityConverter : ConverterBase<object, Visibility>
  {
    public Visibility FalseVisibility
    {
      get
      {
        return this.falseVisibility;
      }
      set
      {
        this.falseVisibility = value;
      }
    }

    private Visibility falseVisibility = Visibility.Collapsed;

    public object ConvertToVisibility(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d )
    {
      string f = c as string;
      bool g =
        !string.IsNullOrEmpty( f )
        && string.Equals( f.ToLower(), StringResourceDecoder.Decrypt( "", 59483 ) );
      if (
        ( g ? a != null : a == null )
        || ( a is string && string.IsNullOrEmpty( a as string ) )
      )
        return this.FalseVisibility;
      else
        return Visibility.Visible;
    }

    protected override Visibility Convert( object a, string b )
    {
      return (Visibility) this.ConvertToVisibility( a, typeof( bool ), b, System.Globalization.CultureInfo.InvariantCulture );
    }

    public object ConvertBackNotSupported( object a, Type b, object c, System.Globalization.CultureInfo d )
    {
      throw new NotSupportedException();
    }
  }

  /// <summary>
  /// A converter that reports whether a value is different to null, inverted by an inverting parameter.
  /// </summary>
  internal sealed class NotNullConverter : ConverterBase<object, bool>
  {
    protected override bool Convert( object a, string b )
    {
      return ( !string.IsNullOrEmpty( b )
          && string.Equals( b.ToLower(), StringResourceDecoder.Decrypt( "", 60767 ) ) )
        ^ ( a != null );
    }

    protected override object ConvertBack( bool a, string b )
    {
      throw new NotSupportedException();
    }
  }

  /// <summary>
  /// A converter that converts a value to its string form and parses a string back to a simple type.
  /// </summary>
  internal sealed class StringValueConverter : IValueConverter
  {
    public object Convert( object a, Type b, object c, System.Globalization.CultureInfo d )
    {
      if ( a == null )
        return StringResourceDecoder.Decrypt( "", 63495 );
      else
        return a.ToString();
    }

    public object ConvertBack(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d )
    {
      return b.Equals( typeof( int ) ) ? 
           (object) int.Parse( (string) a )
        :( b.Equals( typeof( float ) ) ? 
           (object) float.Parse( (string) a )
        :( b.Equals( typeof( double ) ) ? 
           (object) double.Parse( (string) a )
        :( b.Equals( typeof( decimal ) ) ? 
           (object) decimal.Parse( (string) a )
        :( b.Equals( typeof( bool ) ) ? 
           (object) bool.Parse( (string) a )
        :( b.Equals( typeof( string ) ) ? 
           a
        
        :throw new NotSupportedException() ) ) ) ) );
    }
  }

  /// <summary>
  /// A converter that runs an optional <see cref="IValueConverter"/> followed by optional functions
  /// of the form <see cref="Func{T0,T1}"/>, and optional <see cref="Action"/>s performed afterwards.
  /// </summary>
  internal sealed class DelegateConverter<T0, T1>
    : IValueConverter
  {
    private readonly IValueConverter converter;
    private readonly Func<T0, T1> convert;
    private readonly Func<T1, T0> convertBack;
    private readonly Action convertCompleted;
    private readonly Action convertBackCompleted;

    /// <summary>
    /// Create the <see cref="DelegateConverter{T0,T1}"/> on an optional <see cref="IValueConverter"/>, an optional
    /// conversion function, an optional action to take after converting, an optional back conversion function
    /// and an optional action to take after converting back.
    /// </summary>
    /// <param name="converter">The <see cref="IValueConverter"/> to run first (optional).</param>
    /// <param name="convert">The function to convert with, or null (optional).</param>
    /// <param name="convertCompleted">The action to take after converting, or null (optional).</param>
    /// <param name="convertBack">The function to convert back with, or null (optional).</param>
    /// <param name="convertBackCompleted">The action to take after converting back, or null (optional).</param>
    public DelegateConverter(
      IValueConverter converter = null,
      Func<T0, T1> convert = null,
      System.Action convertCompleted = null,
      Func<T1, T0> convertBack = null,
      System.Action convertBackCompleted = null
    )
    {
      this.converter = converter;
      this.convert = convert;
      this.convertBack = convertBack;
      this.convertCompleted = convertCompleted;
      this.convertBackCompleted = convertBackCompleted;
    }

    public object Convert( object a, Type b, object c, System.Globalization.CultureInfo d )
    {
      object f = a;
      if ( this.converter != null )
        f = this.converter.Convert( f, b, c, d );
      if (
        this.convert != null
        && ( typeof( T0 ).IsClass || f != null )
      ) {
        f = this.convert( (T0) f );
      }
      this.convertCompleted?.Invoke();
      return f;
    }

    public object ConvertBack(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d
    )
    {
      object f = a;

      if ( this.converter != null )
        f = this.converter.ConvertBack( f, b, c, d );
      f = this.convertBack != null ? this.convertBack( (T1) f ) : f;
      this.convertBackCompleted?.Invoke();
      return f;
    }
  }

  /// <summary>
  /// A converter for converting a TimeSpan to a double.
  /// </summary>
  internal sealed class TimeSpanUnitConverter : ConverterBase<TimeSpan, double>
  {
    protected override double Convert( TimeSpan a, string b )
    {
      string c = ( b ?? StringResourceDecoder.Decrypt( "", 60393 ) ).ToLower();

      if ( c == "s" || c == StringResourceDecoder.Decrypt( "", 58099 ) )
        return a.TotalSeconds;
      if ( c == "m" || c == StringResourceDecoder.Decrypt( "", 61371 ) )
        return a.TotalMinutes;
      if ( c == "d" || c == StringResourceDecoder.Decrypt( "", 59617 ) )
        return a.TotalDays;
      if ( c == StringResourceDecoder.Decrypt( "", 60018 ) )
        return a.TotalMilliseconds;
      return a.TotalHours;
    }

    protected override TimeSpan ConvertBack( double a, string b )
    {
      string c = ( b ?? StringResourceDecoder.Decrypt( "", 58924 ) ).ToLower();

      if ( c == "s" || c == StringResourceDecoder.Decrypt( "", 62169 ) )
        return TimeSpan.FromSeconds( a );
      if ( c == "m" || c == StringResourceDecoder.Decrypt( "", 62468 ) )
        return TimeSpan.FromMinutes( a );
      if ( c == "d" || c == StringResourceDecoder.Decrypt( "", 63699 ) )
        return TimeSpan.FromDays( a );
      if ( c == StringResourceDecoder.Decrypt( "", 60113 ) )
        return TimeSpan.FromMilliseconds( a );
      return TimeSpan.FromHours( a );
    }
  }

  /// <summary>
  /// A converter for converting a TimeSpan to a string.
  /// </summary>
  internal sealed class TimeSpanStringConverter : ConverterBase<TimeSpan, string>
  {
    protected override string Convert( TimeSpan a, string b )
    {
      return string.Format( b ?? StringResourceDecoder.Decrypt( "", 63516 ), a );
    }

    protected override TimeSpan ConvertBack( string a, string b )
    {
      return 
        ( string.IsNullOrWhiteSpace( a ) ) ? TimeSpan.Zero
        : ParseTimeSpan( a );
    }

    private static TimeSpan FindValue(
      string a,
      string b,
      Func<double, TimeSpan> c
    )
    {
      double d;

      int e = a.ToLower().IndexOf( b.ToLower(), StringComparison.CurrentCulture );
      if ( e != -1 ) {
        string g = a.Substring( 0, e ).Split(
          new[]{ StringResourceDecoder.Decrypt( "", 62746 ), StringResourceDecoder.Decrypt( "", 57627 ), StringResourceDecoder.Decrypt( "", 62712 ) }
          , StringSplitOptions.RemoveEmptyEntries
        ).LastOrDefault();
        if ( g != null && double.TryParse( g, out d ) )
          return c( d );
      }
      return TimeSpan.Zero;
    }

    private static TimeSpan ParseTimeSpan( string a )
    {
      if ( TimeSpan.TryParse( a, out TimeSpan c ) )
        return c;

      TimeSpan b = TimeSpan.Zero;

      b = b.Add(
        FindValue( a, StringResourceDecoder.Decrypt( "", 61250 ), TimeSpan.FromDays )
      );
      b = b.Add(
        FindValue( a, StringResourceDecoder.Decrypt( "", 60635 ), TimeSpan.FromHours )
      );
      b = b.Add(
        FindValue( a, StringResourceDecoder.Decrypt( "", 62696 ), TimeSpan.FromMinutes )
      );
      b = b.Add(
        FindValue( a, StringResourceDecoder.Decrypt( "", 62536 ), TimeSpan.FromSeconds )
      );

      return b;
    }
  }

  internal sealed class TypeCheckConverter : IValueConverter
  {
    private bool invert;

    public bool Invert
    {
      get
      {
        return this.invert;
      }
      set
      {
        this.invert = value;
      }
    }

    public object Convert(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d
    )
    {
      if ( !( c is Type j ) || j == null )
        return false;
      else
        return this.invert ? a.GetType().IsAssignableTo( j ) : j == a.GetType();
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

  internal sealed class NegatedTypeCheckConverter : IValueConverter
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
      if ( !( c is Type j ) || j == null )
        return false;
      else
        return this.invert ? !j.IsInstanceOfType( a ) : j.IsInstanceOfType( a );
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

  internal abstract class ConverterBase<T0, T1> : IValueConverter
  {
    protected virtual T1 Convert( T0 a, string b )
    {
      throw new NotSupportedException();
    }

    protected virtual T0 ConvertBack( T1 a, string b )
    {
      throw new NotSupportedException();
    }

    object IValueConverter.Convert(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d
    )
    {
      return Convert( (T0) a, (string) c );
    }

    object IValueConverter.ConvertBack(
      object a,
      Type b,
      object c,
      System.Globalization.CultureInfo d
    )
    {
      if ( !typeof( T0 ).Equals( b ) )
        throw new ArgumentException();
      return ConvertBack( (T1) a, (string) c );
    }
  }
}
