/*
 * Chooses the editing template for one field-property row from the templates held in
 * PropertyTemplates. The row's property kind is mapped to a template type. For default and error
 * values the choice follows the field's data type instead, so a Date field gets a date-time editor
 * and a Double gets a float editor. The first template in the collection with that type is
 * returned, and every other case falls back to the base selector.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;

namespace SoldeVik.TelroDor.UI.View.ModifyTable
{
    internal sealed class FieldPropertyTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Must be set before any template can be chosen; while it is null every item falls through
        /// to the base selector.
        /// </summary>
        public FieldPropertyTemplatesCollection PropertyTemplates { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not FieldPropertyViewModel are also left to the base selector.
            if (item is FieldPropertyViewModel field && PropertyTemplates is not null)
            {
                // String is the fallback for every property kind or field type that the switches
                // below leave unmapped, including DomainFixed, Expression and SourceField.
                FieldPropertyTemplateType targetTemplate = FieldPropertyTemplateType.String;
                switch (field.PropertyType)
                {
                    case FieldPropertyType.Name:
                    case FieldPropertyType.Alias:
                    case FieldPropertyType.Description:
                        targetTemplate = FieldPropertyTemplateType.String;
                        break;

                    case FieldPropertyType.Type:
                        targetTemplate = FieldPropertyTemplateType.Type;
                        break;

                    // All flag-like properties share the Bool editor.
                    case FieldPropertyType.Nullable:
                    case FieldPropertyType.Required:
                    case FieldPropertyType.Editable:
                    case FieldPropertyType.IsManaged:
                    case FieldPropertyType.HasM:
                    case FieldPropertyType.HasZ:
                    case FieldPropertyType.HighPrecision:
                        targetTemplate = FieldPropertyTemplateType.Bool;
                        break;

                    // Length, Precision and Scale share the integer editor.
                    case FieldPropertyType.Length:
                    case FieldPropertyType.Precision:
                    case FieldPropertyType.Scale:
                        targetTemplate = FieldPropertyTemplateType.Int;
                        break;

                    case FieldPropertyType.GeometryType:
                        targetTemplate = FieldPropertyTemplateType.GeometryType;
                        break;

                    case FieldPropertyType.CoordinateSystem:
                        targetTemplate = FieldPropertyTemplateType.CoordinateSystem;
                        break;

                    case FieldPropertyType.Capitalization:
                        targetTemplate = FieldPropertyTemplateType.Capitalization;
                        break;

                    case FieldPropertyType.Domain:
                        targetTemplate = FieldPropertyTemplateType.Domain;
                        break;

                    // Default and error values are edited in the field's own data type; for
                    // example a BigInteger field maps to Int and TimestampOffset maps to DateTime,
                    // while unlisted types keep String.
                    case FieldPropertyType.DefaultValue:
                    case FieldPropertyType.ErrorValue:
                        FieldType fieldType = field.FieldType;
                        switch (fieldType)
                        {
                            case FieldType.SmallInteger:
                            case FieldType.Integer:
                            case FieldType.BigInteger:
                                targetTemplate = FieldPropertyTemplateType.Int;
                                break;
                            case FieldType.Single:
                            case FieldType.Double:
                                targetTemplate = FieldPropertyTemplateType.Float;
                                break;
                            case FieldType.Date:
                            case FieldType.TimestampOffset:
                                targetTemplate = FieldPropertyTemplateType.DateTime;
                                break;
                            case FieldType.DateOnly:
                                targetTemplate = FieldPropertyTemplateType.Date;
                                break;
                            case FieldType.TimeOnly:
                                targetTemplate = FieldPropertyTemplateType.Time;
                                break;
                            case FieldType.String:
                                targetTemplate = FieldPropertyTemplateType.String;
                                break;
                            default:
                                break;
                        }
                        break;
                    case FieldPropertyType.DomainFixed:
                    case FieldPropertyType.Expression:
                    case FieldPropertyType.SourceField:
                    default:
                        break;
                }

                // When several templates share a type, the first one wins; a matching entry whose
                // DataTemplate is null also falls back to the base selector.
                FieldPropertyTemplate template = PropertyTemplates.FirstOrDefault(t => t.TemplateType == targetTemplate);
                if (template is not null && template.DataTemplate is not null)
                {
                    return template.DataTemplate;
                }
            }
            return base.SelectTemplate(item, container);
        }
    }
}
