/*
 * Value converters for WPF bindings: simple int/double, boolean and visibility conversions, a
 * check of whether a data source item suits a parameter, and three converters that turn map or
 * table-of-contents nodes into icon fills. Each icon converter takes a FrameworkElement plus a
 * node in a multi-binding, picks a resource key from the node's runtime type or geometry type, and
 * passes both to ConverterHelpers.GetGeometryFill. When an input does not fit or no key is found,
 * they return Binding.DoNothing, which leaves the target property unchanged. None of them supports
 * ConvertBack.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.View
{
    #region Standard value converters

    /// <summary>
    /// Converts a nullable int value to a nullable double value and back.
    /// </summary>
    public sealed class NullableIntToNullableDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source passes through as null, so an empty int? gives an empty double?.
            if (value == null)
                return null;

            // Convert int to double
            if (value is int iVal)
            {
                return (double)iVal;
            }

            // A boxed value of any other type leaves the target as it is rather than failing.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // Only a boxed double is converted back; any other type falls through to
            // Binding.DoNothing.
            if (value is double dVal)
            {
                // Ensure the value is within the range of Int32
                if (dVal > int.MaxValue)
                    return int.MaxValue;

                // Together with the check above, this clamps out-of-range input, e.g. 3e10 becomes
                // int.MaxValue.
                if (dVal < int.MinValue)
                    return int.MinValue;

                // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
                return (int)dVal;
            }

            return Binding.DoNothing;
        }
    }

    /// <summary>
    /// Converts a <see cref="bool"/> value to its logical inverse (<see langword="false"/> if input is <see langword="true"/>, and vice versa).
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public sealed class InverseBooleanConverter : BooleanConverter<bool>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InverseBooleanConverter"/> class.
        /// </summary>
        public InverseBooleanConverter()
        {
            TrueValue = false;
            FalseValue = true;
        }
    }

    /// <summary>
    /// Converts a <see cref="Visibility"/> value to its logical inverse (<see cref="Visibility.Collapsed"/> if input is <see cref="Visibility.Visible"/>, and vice versa).
    /// </summary>
    [ValueConversion(typeof(Visibility), typeof(Visibility))]
    public partial class InverseVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible maps to Collapsed; Hidden, Collapsed, null or a non-Visibility value
            // all give Visible, so this is not a true round trip for Hidden.
            return value is Visibility visibility && visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    #endregion

    /// <summary>
    /// Reports whether a parameter can take the data source of a selected item. Values[0] must be a
    /// DataSourceItem and values[1] an IParameter.
    /// </summary>
    public sealed class ItemAndParameterToBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object param, CultureInfo culture)
        {
            // Any other count of bound values, or a null array, skips all checks and gives
            // Binding.DoNothing.
            if (values != null && values.Length == 2)
            {
                var item = values[0] as DataSourceItem;
                if (item == null)
                    return Binding.DoNothing;
                var ds = item?.DataSource;
                if (ds == null)
                    return Binding.DoNothing;
                var parameter = values[1] as IParameter;
                if (parameter == null)
                    return Binding.DoNothing;
                // Output parameters accept any data source, so they are never validated.
                if (parameter.Direction == ParameterDirection.Output)
                    return true;
                // The interface checks run in this order and the first match decides, so a
                // parameter implementing several of these interfaces is validated only through the
                // earliest one.
                if (parameter is IDataSourceCollection2 f1)
                    return f1.Validate(ds);
                if (parameter is IDatasetSource f2)
                    return f2.Validate(ds);
                if (parameter is IDatasetCollection f3)
                    return f3.Validate(ds);
                if (parameter is IFileParameter f4)
                    return f4.Validate(ds);
            }
            // This is also reached when the parameter matches none of the four interfaces.
            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps an IMapNode to an icon fill. Values must hold at least two entries, because both are
    /// indexed without a length check.
    /// </summary>
    public sealed class LayerToVectorIconConverter : IMultiValueConverter
    {
        /// <summary>
        /// Key constants shared with TocElementToVectorIconConverter, so both converters look up
        /// the same resource names.
        /// </summary>
        internal static class ResourceKeys
        {
            public const string Layer = "XTools_Layer";
            public const string GroupLayer = "XTools_GroupLayer";
            public const string RasterLayer = "XTools_Raster";
            public const string PointLayer = "XTools_Point";
            public const string MultipointLayer = "XTools_Multipoint";
            public const string PolylineLayer = "XTools_Polyline";
            public const string PolygonLayer = "XTools_Polygon";
            public const string AnnotationLayer = "XTools_Annotation";
            public const string MultipatchLayer = "XTools_Multipatch";
            public const string Table = "XTools_Table";
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var control = values[0] as System.Windows.FrameworkElement;
            if (control == null)
                return Binding.DoNothing;
            var tocItem = values[1] as SoldeVik.TelroDor.Internal.IMapNode;
            if (tocItem == null)
                return Binding.DoNothing;
            // A null or empty key means the node type has no icon, so the binding is left alone.
            var resourceKey = GetResourceKey(tocItem); // this can legitimately return null
            if (string.IsNullOrEmpty(resourceKey))
                return Binding.DoNothing;
            return ConverterHelpers.GetGeometryFill(control, resourceKey);
        }

        /// <summary>
        /// The type tests run in order and the first match wins, so a node implementing more than
        /// one of these interfaces gets the key of the earliest test, e.g. an IRasterLayer that is
        /// also an IFeatureLayer gets GroupLayer.
        /// </summary>
        public static string GetResourceKey(SoldeVik.TelroDor.Internal.IMapNode tocItem)
        {
            if (tocItem is SoldeVik.TelroDor.Internal.IRasterLayer) return ResourceKeys.GroupLayer;
            if (tocItem is SoldeVik.TelroDor.Internal.IMapRoot) return ResourceKeys.RasterLayer;
            if (tocItem is SoldeVik.TelroDor.Internal.IFeatureLayer) return ResourceKeys.Table;

            if (tocItem is SoldeVik.TelroDor.Internal.IFeatureDataLayer featureLayer)
            {
                // Geometry types other than the five listed yield null, which Convert turns into
                // Binding.DoNothing.
                var geometryType = featureLayer.GeometryType;
                return geometryType switch
                {
                    SoldeVik.TelroDor.Objects.Geometry.GeometryType.Point => ResourceKeys.PointLayer,
                    SoldeVik.TelroDor.Objects.Geometry.GeometryType.Multipoint => ResourceKeys.MultipointLayer,
                    SoldeVik.TelroDor.Objects.Geometry.GeometryType.Polyline => ResourceKeys.PolylineLayer,
                    SoldeVik.TelroDor.Objects.Geometry.GeometryType.Polygon => ResourceKeys.PolygonLayer,
                    SoldeVik.TelroDor.Objects.Geometry.GeometryType.MultiPatch => ResourceKeys.MultipatchLayer,
                    _ => null,
                };
            }

            // The key for annotation items comes from StringResourceDecoder rather than from a
            // ResourceKeys constant.
            if (tocItem is SoldeVik.TelroDor.Internal.TocAnnotationItem)
                return SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59989);

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Maps a SearchableLayer to an icon fill, with values[0] as the element that supplies the
    /// resources.
    /// </summary>
    public sealed class TocElementToVectorIconConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var control = values[0] as System.Windows.FrameworkElement;
            if (control == null)
                return Binding.DoNothing;
            var fe = values[1] as SoldeVik.TelroDor.Internal.SearchableLayer;
            if (fe == null)
                return Binding.DoNothing;
            // RasterLayer is set before the branch so that it stays the key if GetFeatureType
            // throws below.
            string resourceKey = LayerToVectorIconConverter.ResourceKeys.RasterLayer;
            if (fe.IsRaster)
            {
                resourceKey = LayerToVectorIconConverter.ResourceKeys.RasterLayer;
            }
            else
            {
                try
                {
                    // Unknown and Null give no icon, while any other unlisted geometry value falls
                    // back to the raster key.
                    resourceKey = fe.GetFeatureType() switch
                    {
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.Point => LayerToVectorIconConverter.ResourceKeys.PointLayer,
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.Multipoint => LayerToVectorIconConverter.ResourceKeys.MultipointLayer,
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.Polyline => LayerToVectorIconConverter.ResourceKeys.PolylineLayer,
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.Polygon => LayerToVectorIconConverter.ResourceKeys.PolygonLayer,
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.MultiPatch => LayerToVectorIconConverter.ResourceKeys.MultipatchLayer,
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.Unknown => null,
                        SoldeVik.TelroDor.Objects.Geometry.GeometryType.Null => null,
                        _ => LayerToVectorIconConverter.ResourceKeys.RasterLayer,
                    };
                }
                catch
                {
                }
            }
            if (resourceKey == null)
                return Binding.DoNothing;
            return ConverterHelpers.GetGeometryFill(control, resourceKey);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Works like LayerToVectorIconConverter but for IFeatureItem nodes, with its own pair of key
    /// lookups.
    /// </summary>
    public sealed class LayerToVectorIconConverterEx : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var control = values[0] as System.Windows.FrameworkElement;
            if (control == null)
                return Binding.DoNothing;
            var tocItem = values[1] as SoldeVik.TelroDor.Internal.IFeatureItem;
            if (tocItem == null)
                return Binding.DoNothing;
            var resourceKey = GetResourceKey(tocItem); // this can legitimately return null
            if (resourceKey == null)
                return Binding.DoNothing;
            return ConverterHelpers.GetGeometryFill(control, resourceKey);
        }

        private static string GetResourceKey(SoldeVik.TelroDor.Internal.IFeatureItem tocItem)
        {
            // The conditions are tested top to bottom and the first true one chooses the key. An
            // item that is not valid gets its key before any type test, so type-based icons apply
            // only to valid items. An item matching no listed type gets the final fallback key.
            var resourceKey =
                (!tocItem.IsValid) ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58185) :
                (tocItem is SoldeVik.TelroDor.Internal.IItemSource) ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58918) :
                (tocItem is SoldeVik.TelroDor.Internal.TocLayerItem fe) ? GetResourceKey(fe.GeometryType) :
                (tocItem is SoldeVik.TelroDor.Internal.TocStandaloneItem) ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59251) :
                (tocItem is SoldeVik.TelroDor.Internal.TocAnnotationGroup) ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58453) :
                (tocItem is SoldeVik.TelroDor.Internal.TocRasterItem) ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60679) :
                (tocItem is SoldeVik.TelroDor.Internal.TocMultipatchItem) ? SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58776) :
                SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60068);
            return resourceKey;
        }

        private static string GetResourceKey(SoldeVik.TelroDor.Objects.Geometry.GeometryType geometryType)
        {
            // The default arm covers every geometry type not listed, so this overload always
            // yields a decoded key and never null.
            return geometryType switch
            {
                SoldeVik.TelroDor.Objects.Geometry.GeometryType.Point => SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61511),
                SoldeVik.TelroDor.Objects.Geometry.GeometryType.Multipoint => SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61757),
                SoldeVik.TelroDor.Objects.Geometry.GeometryType.Polyline => SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 63323),
                SoldeVik.TelroDor.Objects.Geometry.GeometryType.Polygon => SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62227),
                SoldeVik.TelroDor.Objects.Geometry.GeometryType.MultiPatch => SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60974),
                _ => SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57559),
            };
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
