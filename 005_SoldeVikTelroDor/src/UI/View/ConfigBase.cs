/*
 * Chooses the WPF cell template for each property node in a settings grid, and converts images for
 * display. The selector first maps a node's customizer special type to a template kind, falling
 * back to a mapping from the property's CLR type. It then looks that kind up in its configured
 * list of CellTemplate entries. If there is no match it uses the String template, and after that
 * the base selector. The three color scheme converters and the image converter all reject
 * ConvertBack, so they suit one-way bindings only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.UI.ViewModels;
using Image = System.Drawing.Image;

namespace SoldeVik.TelroDor.UI.View
{
    public class CellTemplatesCollection : List<CellTemplate> { }

    public class CellTemplateSelector : DataTemplateSelector
    {
        public CellTemplatesCollection CellTemplates { get; set; } = null!;

        public override DataTemplate? SelectTemplate(object item, DependencyObject container)
        {
            if (item is not PropertyNode node)
            {
                return base.SelectTemplate(item, container);
            }
            // With no templates configured, nothing can be matched, so the default WPF selection
            // applies.
            if (CellTemplates == null || !CellTemplates.Any())
            {
                return base.SelectTemplate(item, container);
            }
            var customizer = node.Customizer;
            XtPropertyType type;
            // A special type takes precedence over the CLR type, so a string property marked as
            // Directory gets the Directory template rather than the String one.
            switch (customizer.SpecialType)
            {
                case XtSpecialCustomizablePropertyType.SmartAddDataFilters:
                    type = XtPropertyType.SmartAddDataFilters;
                    break;
                case XtSpecialCustomizablePropertyType.Directory:
                    type = XtPropertyType.Directory;
                    break;
                case XtSpecialCustomizablePropertyType.MetadataTemplateCustomizer:
                    type = XtPropertyType.MetadataTemplateCustomizer;
                    break;
                case XtSpecialCustomizablePropertyType.UIScale:
                    type = XtPropertyType.UIScale;
                    break;
                case XtSpecialCustomizablePropertyType.Folder:
                    type = XtPropertyType.Folder;
                    break;
                default:
                    type = GetPropertyType(customizer.PropertyType);
                    break;
            }
            // The first entry with a matching kind wins, so duplicates after it are ignored. When
            // no entry matches, the String entry is used, and only if that is absent too does the
            // base selector decide.
            var tp = CellTemplates.FirstOrDefault(t => t.TemplateType == type) ??
                     CellTemplates.FirstOrDefault(t => t.TemplateType == XtPropertyType.String);

            return tp?.DataTemplate ?? base.SelectTemplate(item, container);
        }

        /// <summary>
        /// Checks run in order on exact types. Enums and CultureInfo share the Enum template,
        /// except ColorSchemeType and AccentType, which become ColorScheme. Any other type, for
        /// example DateTime, is edited as a String.
        /// </summary>
        private static XtPropertyType GetPropertyType(Type type)
        {
            if (type == typeof(bool))
                return XtPropertyType.Bool;

            if (type == typeof(int))
                return XtPropertyType.Int;

            if (type == typeof(double))
                return XtPropertyType.Double;

            if (type == typeof(string))
                return XtPropertyType.String;

            if (type.IsEnum || type == typeof(CultureInfo))
            {
                if (type == typeof(ColorSchemeType) || type == typeof(AccentType))
                    return XtPropertyType.ColorScheme;

                return XtPropertyType.Enum;
            }

            if (type == typeof(System.Drawing.Color)) return XtPropertyType.Color;

            if (type == typeof(ISpatialReference)) return XtPropertyType.SpatialReference;

            return XtPropertyType.String;
        }
    }

    public sealed class CellTemplate
    {
        public XtPropertyType TemplateType { get; set; }

        public DataTemplate? DataTemplate { get; set; } = null!;
    }

    public sealed partial class ColorSchemeToForegroundConverter : IValueConverter
    {
        /// <summary>
        /// Throws for every input, so bindings using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed partial class ColorSchemeToBackgroundConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed partial class ColorSchemeToHoverConverter : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class ImageToSourceConverter : IValueConverter
    {
        /// <summary>
        /// Re-encodes a System.Drawing image into a memory stream and decodes that stream into a
        /// WPF BitmapImage.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // A non-image value, including null, gives no image source.
            if (value is not Image rawImage) return null!;

            var memory = new MemoryStream();
            // Saving in the image's own RawFormat keeps its original encoding. The Seek back to
            // zero is needed because saving leaves the position at the end, where the decoder
            // would find no data.
            rawImage.Save(memory, rawImage.RawFormat);
            memory.Seek(0, SeekOrigin.Begin);

            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = memory;
            image.EndInit();

            return image;
        }

        /// <summary>
        /// Throws for every input, so bindings using this converter must be one-way.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
