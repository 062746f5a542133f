/*
 * Chooses the WPF DataTemplate used to edit one attribute row. The AttributeViewModel comes from
 * the item itself or, failing that, from the DataContext of the DataGridCell that hosts the
 * container. The attribute is then mapped to an AttributeEditingType, and the first template of
 * that type in EditingTemplates is returned. Attributes that are not editable map to ReadOnly.
 * Editable ones map by field type, then a coded-value domain and then a subtype can override that
 * choice. When no usable template is found, the base selector decides.
 */
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;

namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
    internal sealed class AttributeEditingTemplate
    {
        public AttributeEditingType TemplateType { get; set; }
        public DataTemplate DataTemplate { get; set; }
    }

    internal sealed class AttributeEditingTemplatesCollection : List<AttributeEditingTemplate>
    {
    }

    internal sealed class AttributeEditingTemplateSelector : DataTemplateSelector
    {
        public AttributeEditingTemplatesCollection EditingTemplates { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {           
            // If the item is not an AttributeViewModel, the container is cast to ContentPresenter
            // and its Parent to DataGridCell, so this fallback expects the selector to run inside
            // a DataGrid cell. A null EditingTemplates also defers to the base selector.
            if ((item as AttributeViewModel ?? ((DataGridCell)((ContentPresenter)container).Parent).DataContext as AttributeViewModel) is not { } av || EditingTemplates is null)
            {
                return base.SelectTemplate(item, container);
            }

            var targetTemplate = AttributeEditingType.ReadOnly;

            if (av.IsEditable)
            {
                switch (av.Model.Type)
                {
                    case FieldType.SmallInteger or FieldType.Integer or FieldType.BigInteger:
                        targetTemplate = AttributeEditingType.Int;
                        break;
                    case FieldType.Single or FieldType.Double:
                        targetTemplate = AttributeEditingType.Float;
                        break;
                    case FieldType.String:
                        targetTemplate = AttributeEditingType.String;
                        break;
                    case FieldType.GUID:
                        targetTemplate = AttributeEditingType.Guid;
                        break;
                    case FieldType.Date:
                        targetTemplate = AttributeEditingType.DateTime;
                        break;
                    case FieldType.DateOnly:
                        targetTemplate = AttributeEditingType.Date;
                        break;
                    case FieldType.TimeOnly:
                        targetTemplate = AttributeEditingType.Time;
                        break;
                    case FieldType.TimestampOffset:
                        targetTemplate = AttributeEditingType.DateTime;
                        break;
                    case FieldType.Raster:
                        targetTemplate = AttributeEditingType.Raster;
                        break;
                    // XML, Blob, OID, Geometry, GlobalID and any type not listed keep ReadOnly,
                    // even when the attribute is editable.
                    case FieldType.XML or FieldType.Blob or FieldType.OID or FieldType.Geometry or FieldType.GlobalID:
                    default:
                        break;
                }

                if (av.Model.Domain is CodedValueDomain3)
                    targetTemplate = AttributeEditingType.Domain;

                // This check runs after the domain check, so it wins: a subtype field that also
                // has a coded-value domain gets Subtype.
                if (av.Model.IsSubtype)
                    targetTemplate = AttributeEditingType.Subtype;
            }

            // If several entries share a type, the first one wins. A missing entry or a null
            // DataTemplate falls through to the base selector.
            var template = EditingTemplates.FirstOrDefault(t => t.TemplateType == targetTemplate);

            if (template?.DataTemplate != null)
            {
                return template.DataTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
