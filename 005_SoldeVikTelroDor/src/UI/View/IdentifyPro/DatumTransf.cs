/*
 * Chooses the cell template for a geometry attribute from a settable list of type-to-template
 * pairs. The list is keyed by GeometryAttributeType. The view model's runtime class decides the
 * key: list attributes map to List, envelope attributes to Extent, and all others to Number. If no
 * model can be found, or no usable pair matches, the base selector's result is used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

namespace SoldeVik.TelroDor.UI.View.IdentifyPro
{
    internal sealed class GeometryAttributeTemplate
    {
        public GeometryAttributeType TemplateType { get; set; }

        public DataTemplate DataTemplate { get; set; }
    }

    internal sealed class GeometryAttributeTemplatesCollection : List<GeometryAttributeTemplate>;

    internal sealed class GeometryAttributeTemplateSelector : DataTemplateSelector
    {
        public GeometryAttributeTemplatesCollection GeometryAttributeTemplates { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is not GeometryAttributeViewModel dataItem)
            {
                // This fallback expects a specific visual tree. The container must be a
                // ContentPresenter whose TemplatedParent is another ContentPresenter, whose Parent
                // is a DataGridCell. The cell's DataContext then supplies the row's view model,
                // and the casts throw if that shape differs.
                dataItem = ((DataGridCell)((ContentPresenter)((ContentPresenter)container).TemplatedParent).Parent).DataContext as GeometryAttributeViewModel;
            }

            if (dataItem == null || GeometryAttributeTemplates == null)
            {
                return base.SelectTemplate(item, container);
            }

            var targetTemplate = GeometryAttributeType.Number;

            if (dataItem is AttributeListViewModel)
            {
                targetTemplate = GeometryAttributeType.List;
            }

            // This test runs after the List test, so a model matching both types ends up with
            // Extent.
            if (dataItem is EnvelopeAttributeViewModel)
            {
                targetTemplate = GeometryAttributeType.Extent;
            }

            // If the list holds duplicate keys, the first entry wins.
            var template = GeometryAttributeTemplates.FirstOrDefault(t => t.TemplateType == targetTemplate);

            if (template != null && template.DataTemplate != null)
            {
                return template.DataTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
