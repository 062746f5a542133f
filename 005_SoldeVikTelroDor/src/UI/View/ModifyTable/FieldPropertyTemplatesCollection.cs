/*
 * Pairs a template type with an optional WPF DataTemplate, and gives a plain list of such pairs a
 * named type.
 */
using System.Collections.Generic;
using System.Windows;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View.ModifyTable
{
    internal sealed class FieldPropertyTemplate
    {
        public FieldPropertyTemplateType TemplateType { get; set; }
        public DataTemplate? DataTemplate { get; set; }
    }

    internal sealed class FieldPropertyTemplatesCollection : List<FieldPropertyTemplate>
    {
    }
}
