/*
 * Event data naming the field view model that changed and which FieldPropertyType of it changed.
 */
using System;
using SoldeVik.TelroDor.Tools.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public class FieldChangedEventArgs : EventArgs
    {
        public FieldDescriptorViewModel Field { get; set; }
        public FieldPropertyType PropertyType { get; set; }
    }
}
