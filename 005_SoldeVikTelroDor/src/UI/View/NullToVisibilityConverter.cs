/*
 * Shows an element only when its bound value is non-null and collapses it otherwise; ConvertBack
 * returns Binding.DoNothing, so the source is never written.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SoldeVik.TelroDor.UI.View;

[ValueConversion(typeof(object), typeof(Visibility))]
public class NullToVisibilityConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
		value is not null ? Visibility.Visible : Visibility.Collapsed;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		Binding.DoNothing;
}
