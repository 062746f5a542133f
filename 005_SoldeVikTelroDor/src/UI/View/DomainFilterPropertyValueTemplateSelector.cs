/*
 * Chooses a DataTemplate for a DomainFilterViewModel by its property type: CellTemplates, a
 * settable list of type-to-template pairs, is searched for the first entry whose PropertyType
 * matches.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View
{
    public sealed class DomainFilterPropertyValueTemplate
    {
        public DomainFilterPropertyType PropertyType { get; set; }
        public DataTemplate DataTemplate { get; set; }
    }

    public class DomainFilterPropertyValueTemplatesCollection : List<DomainFilterPropertyValueTemplate>
    {
    }

    public sealed class DomainFilterPropertyValueTemplateSelector : DataTemplateSelector
    {

        public DomainFilterPropertyValueTemplatesCollection CellTemplates
        { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is DomainFilterViewModel filterViewModel)
            {
                // With duplicate property types the earliest entry wins; a null collection, no
                // match or a null template falls through to the base selector.
                DataTemplate dataTemplate = CellTemplates?.FirstOrDefault(t => t.PropertyType == filterViewModel.PropertyType)?.DataTemplate;
                if (dataTemplate is not null)
                {
                    return dataTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
