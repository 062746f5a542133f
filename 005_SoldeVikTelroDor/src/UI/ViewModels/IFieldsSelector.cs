/*
 * Sets the checked state of field view models through a function, optionally refreshing the view.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IFieldsSelector
    {
        void SetFieldsCheckedState(Func<FieldViewModelSimple, bool> action, bool refreshView = true);
    }
}
