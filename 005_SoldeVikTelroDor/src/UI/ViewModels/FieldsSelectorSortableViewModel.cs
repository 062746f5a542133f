/*
 * Extends the base field selector so each field view model is sortable, and listens for both
 * selection and sort-order changes. Ticking or unticking a field resets its sort order to
 * ascending and adds it to or removes it from SelectedFields, then pushes the selection to the
 * tool parameter. A counter stops the reset from being treated as a user sort change.
 * UpdateParameter chooses by parameter type between field and sort-order pairs, a plain field
 * list, or a single field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class FieldsSelectorSortableViewModel : FieldsSelectorViewModel
    {
        public FieldsSelectorSortableViewModel(IFieldParameter parameter) : base(parameter) { }
        public FieldsSelectorSortableViewModel(ISelectedFieldsParameter parameter, bool filterOids = false) : base(parameter, filterOids) { }

        protected override FieldViewModelSimple CreateFieldViewModel(IFieldDefinition xtField) => new FieldViewModelSortable(xtField);

        protected override void WirePropertyChangedEvent(FieldViewModelSimple fieldViewModel)
        {
            base.WirePropertyChangedEvent(fieldViewModel);
            // Without this listener, sort-order changes made in the view would never reach the
            // handler below.
            PropertyChangedEventManager.AddListener(fieldViewModel, this, FieldViewModelSortable.SortOrderPropertyNames.SortOrderName);
        }

        /// <summary>
        /// This is nonzero while a selection change is being processed, and sort-order
        /// notifications that arrive then are ignored.
        /// </summary>
        private int _fieldChangedFromSort = 0;

        protected override void HandleFieldViewModelPropertyChanged(FieldViewModelSimple fieldViewModel, string propertyName)
        {
            bool check = propertyName == FieldViewModelSimple.PropertyNames.IsSelected;
            if (check)
            {
                // If setting SortOrder below raises a sort-order notification back into this
                // handler, the counter makes that call skip UpdateSortedFields.
                _fieldChangedFromSort++;
                try
                {
                    if (fieldViewModel is FieldViewModelSortable fieldViewModelSortable)
                        fieldViewModelSortable.SortOrder = SortOrder.ASCENDING;

                    if (fieldViewModel.IsSelected)
                    {
                        // The Contains check keeps a field from being listed twice when IsSelected
                        // is raised again while it stays checked.
                        if (!SelectedFields.Contains(fieldViewModel))
                        {
                            SelectedFields.Add(fieldViewModel);
                        }
                    }
                    else
                    {
                        SelectedFields.Remove(fieldViewModel);
                    }
                }
                finally
                {
                    // Running this in finally restores the counter even if the list update throws,
                    // so later sort changes are not ignored.
                    _fieldChangedFromSort--;
                }
                UpdateParameter();
                return;
            }

            if (propertyName == FieldViewModelSortable.SortOrderPropertyNames.SortOrderName)
            {
                if (_fieldChangedFromSort == 0)
                    UpdateParameter();
            }
        }

        protected override void UpdateParameter()
        {
            bool multiSelect = IsMultiselect;
            if (multiSelect)
            {
                IParameter parameter = _parameter;
                DatasetQuery<SortOrder> sortableSortOrderParameter = parameter as DatasetQuery<SortOrder>;
                if (sortableSortOrderParameter != null)
                {
                    // Only sortable view models are passed on, each as a (field, sort order) pair
                    // in selection order.
                    sortableSortOrderParameter.FieldValues = SelectedFields.OfType<FieldViewModelSortable>().Select(a => Tuple.Create(a.Model, (SortOrder?)a.SortOrder)).ToList();
                    return;
                }

                FieldListParameter sortableParameterObj = parameter as FieldListParameter;
                if (sortableParameterObj != null)
                    sortableParameterObj.SelectedFields = SelectedFields.Select(a => a.Model).ToList();
                return;
            }

            // In single-select mode the first selected field is used, and with none the parameter
            // gets no field.
            IFieldDefinition field = SelectedFields.Select(a => a.Model).FirstOrDefault();
            if (field != null)
                ((FieldSelector)_parameter).SelectedField = field;
            else
                ((IFieldParameter)_parameter).SelectedField = null;
        }
    }
}
