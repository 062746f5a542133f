/*
 * WPF binding converters and one attached property for the views. They cover bool-to-enum and
 * bool-to-visibility mappings, null tests, checkbox state to content, colour to brush or text,
 * tree indentation and icon lookup for data sources. Several derive from BooleanConverter<T> and
 * only set its TrueValue and FalseValue pair in their constructors. Where a reverse conversion is
 * not supported, ConvertBack throws or returns Binding.DoNothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Base for converters that turn a bool into one of two configured values of T. A subclass or
    /// the XAML sets TrueValue and FalseValue.
    /// </summary>
    public abstract class BooleanConverter<T> : IValueConverter
    {
        protected BooleanConverter() { }

        public T TrueValue { get; set; }
        public T FalseValue { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true selects TrueValue. False, null and any non-bool value all give
            // FalseValue.
            return value is bool b && b ? TrueValue : FalseValue;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns true only when the value is a T equal to TrueValue under the default
            // comparer. FalseValue and anything else become false.
            return value is T && EqualityComparer<T>.Default.Equals((T)value, TrueValue);
        }
    }

    /// <summary>
    /// Reports whether the bound value is null, or whether it is non-null when Opposite is set.
    /// </summary>
    public class IsNullConverter : IValueConverter
    {
        public IsNullConverter()
        {
            Opposite = false;
        }
        public bool Opposite { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Opposite ? value != null : value == null;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    [ValueConversion(typeof(bool), typeof(AutoCompleteSelectionMode))]
    public class BooleanToAutoCompleteSelectionModeConverter : IValueConverter
    {
        /// <summary>
        /// True gives Multiple. False, null or a non-bool gives Single.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? AutoCompleteSelectionMode.Multiple : AutoCompleteSelectionMode.Single;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Multiple maps back to true. Any other mode, or a value of another type, gives
            // false.
            if (value is AutoCompleteSelectionMode)
            {
                AutoCompleteSelectionMode autocompleteselectionmode = (AutoCompleteSelectionMode)value;
                if (autocompleteselectionmode == AutoCompleteSelectionMode.Multiple)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
    }
    [ValueConversion(typeof(bool), typeof(System.Windows.Controls.DataGridSelectionMode))]
    public class BooleanToDataGridSelectionModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True enables Extended selection and everything else gives Single. Only Extended
            // converts back to true.
            return value is bool b && b ? DataGridSelectionMode.Extended : DataGridSelectionMode.Single;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is System.Windows.Controls.DataGridSelectionMode)
            {
                System.Windows.Controls.DataGridSelectionMode datagridselectionmode = (System.Windows.Controls.DataGridSelectionMode)value;
                if (datagridselectionmode == System.Windows.Controls.DataGridSelectionMode.Extended)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }
    }

    [ValueConversion(typeof(SelectionMode), typeof(bool))]
    public sealed class BooleanToSelectionModeConverter : BooleanConverter<SelectionMode>
    {
        public BooleanToSelectionModeConverter()
        {
            TrueValue = SelectionMode.Extended; FalseValue = SelectionMode.Single;
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BooleanToVisibilityConverter : BooleanConverter<Visibility>
    {
        public BooleanToVisibilityConverter()
        {
            TrueValue = Visibility.Visible; FalseValue = Visibility.Collapsed;
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class InverseBooleanToVisibilityConverter : BooleanConverter<Visibility>
    {
        public InverseBooleanToVisibilityConverter()
        {
            // Inverted mapping: true collapses the element and false shows it.
            TrueValue = Visibility.Collapsed; FalseValue = Visibility.Visible;
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public static class TreeViewItemHelper
    {
        /// <summary>
        /// Attached GridLength holding a tree item's indent, 0 by default. IndentConverter adds one
        /// step to such a value.
        /// </summary>
        public static readonly DependencyProperty IndentProperty =
            DependencyProperty.RegisterAttached("Indent", typeof(GridLength), typeof(TreeViewItemHelper), new PropertyMetadata(new GridLength(0d)));

        public static GridLength GetIndent(DependencyObject obj)
        {
            return (GridLength)obj.GetValue(IndentProperty);
        }

        public static void SetIndent(DependencyObject obj, GridLength value)
        {
            obj.SetValue(IndentProperty, value);
        }
    }

    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class IndentConverter : IValueConverter
    {
        /// <summary>
        /// Width in pixels added for each step.
        /// </summary>
        private const int IndentSize = 16;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast throws if the bound value is not a GridLength. Example: an indent of
            // 32 becomes 48. The result is always a pixel length, because the one-argument
            // constructor makes one.
            var indent = (GridLength)value;

            return new GridLength(indent.Value + IndentSize);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the source untouched instead of throwing.
            return Binding.DoNothing;
        }
    }

    [ValueConversion(typeof(bool?), typeof(bool))]
    public sealed class CheckedToBoolConverter : BooleanConverter<bool>
    {
        /// <summary>
        /// FalseValue keeps its default of false. A null or indeterminate checkbox state therefore
        /// converts to false, the same as unchecked.
        /// </summary>
        public CheckedToBoolConverter()
        {
            TrueValue = true;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    [ValueConversion(typeof(bool?), typeof(object))]
    public sealed class CheckedToContentConverter : IValueConverter
    {
        public object CheckedContent { get; set; }
        public object UncheckedContent { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value returns null instead of either content. True gives
            // CheckedContent and false gives UncheckedContent.
            bool? b = value as bool?;
            if (b == null)
            {
                return null;
            }
            if ((b != null) && (b == true))
            {
                return CheckedContent;
            }
            return UncheckedContent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    [ValueConversion(typeof(Color), typeof(SolidColorBrush))]
    public sealed class ColorToSolidColorBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing keeps the target's current value when the source is not a Color.
            if (!(value is Color))
                return Binding.DoNothing;
            return new SolidColorBrush((Color)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush solidColorBrush = value as SolidColorBrush;
            // Only converts back when the target property can accept a Color. Otherwise the source
            // is left as it is.
            if (solidColorBrush != null && targetType.IsAssignableFrom(typeof(Color)))
                return solidColorBrush.Color;
            else
                return Binding.DoNothing;
        }
    }

    public sealed class ColorToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-Color value, null included, gives null. The text is formatted with the
            // binding's culture.
            return value is Color color ? color.ToString(culture) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    public sealed class DataSourceToVectorIconConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Expects exactly two values: first an element used for the resource lookup, then the
            // data source whose icon is wanted. Missing or unset inputs leave the target
            // unchanged.
            if (values == null || values.Length != 2)
                return Binding.DoNothing;

            var img = values[0] as FrameworkElement;
            if (img == null)
                return Binding.DoNothing;

            var src = values[1];
            if (src == null || src == DependencyProperty.UnsetValue)
                return Binding.DoNothing;

            // IMapNode is tested first, then IFeatureSource, then ITypedDataSource. A source that
            // implements several of these uses the first match, and any other type gets no key.
            string key;
            if (src is IMapNode)
                key = ((IMapNode)src).ResourceKey;
            else if (src is IFeatureSource)
                key = EntryModelProvider.GetMapNode((IFeatureSource)src).ResourceKey;
            else if (src is ITypedDataSource)
                key = GetResourceKey((ITypedDataSource)src);
            else
                key = null;

            // With no key, the method returns null rather than DoNothing, which clears the target.
            if (string.IsNullOrEmpty(key))
                return null;

            // FindResource searches upward from the element through the resource tree and throws
            // when the key is not found.
            return img.FindResource(key);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Maps a data source to an icon resource key from its dataset type and, for feature
        /// classes, its geometry type. Null means no icon.
        /// </summary>
        public static string GetResourceKey(ITypedDataSource dataSource)
        {
            switch (dataSource.DatasetType)
            {
                case XtDatasetType.Table:
                    return "TableIcon";
                case XtDatasetType.FeatureClass:
                    // Annotation sources are tested before geometry type, so they get their own
                    // icon even if they also expose a geometry.
                    if (dataSource is IAnnotationDataSource)
                        return "FeatureAnnotationIcon";
                    var geometrySource = dataSource as IGeometryDataSource;
                    if (geometrySource == null)
                        return null;
                    switch (geometrySource.GeometryType)
                    {
                        case GeometryType.Point:
                            return "FeatureVertexIcon";
                        case GeometryType.Multipoint:
                            return "FeaturePointIcon";
                        case GeometryType.Polyline:
                            return "FeatureLineIcon";
                        case GeometryType.Polygon:
                            return "FeaturePolyIcon";
                        case GeometryType.MultiPatch:
                            return "FeatureMultiPatchIcon";
                        default:
                            return null;
                    }
                // Both raster kinds share one icon. Any other dataset type falls through to null.
                case XtDatasetType.RasterDataset:
                case XtDatasetType.RasterBand:
                    return "ContourIcon";
            }
            return null;
        }
    }
}
