/*
 * Keeps a field-list page in sync with a sort parameter. It supplies a sort-aware field control,
 * and whenever that control's selection or sort order changes, it writes the selection back into
 * the parameter. How it writes depends on the parameter kind, so field-with-order lists, plain
 * field lists and single field parameters are each handled.
 */
using System;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public sealed class SortFieldsPageViewModel : FieldsPageViewModel
    {
        public SortFieldsPageViewModel(IToolParameter parameter, bool supportMultiselect = true, bool filterOids = false)
            : base(parameter, supportMultiselect, filterOids)
        { }

        protected override FieldsControlViewModel CreateViewModel(bool supportMultiselect)
        {
            return new SortFieldsControlViewModel(supportMultiselect, Parameter, false);
        }

        protected override void WireViewModelEvents(FieldsControlViewModel viewModel)
        {
            if (viewModel != null)
            {
                viewModel.SelectionChanged += ViewModel_SelectionChanged;
                ((SortFieldsControlViewModel)viewModel).SortOrderChanged += ViewModel_SortOrderChanged;
            }
        }

        protected override void UnwireViewModelEvents(FieldsControlViewModel viewModel)
        {
            if (viewModel != null)
            {
                viewModel.SelectionChanged -= ViewModel_SelectionChanged;
                ((SortFieldsControlViewModel)viewModel).SortOrderChanged -= ViewModel_SortOrderChanged;
            }
        }

        private void ViewModel_SelectionChanged(object sender, EventArgs e)
        {
            UpdateParameterValue();
        }

        private void ViewModel_SortOrderChanged(object sender, EventArgs e)
        {
            UpdateParameterValue();
        }

        private void UpdateParameterValue()
        {
            var p = Parameter;

            if (SupportMultiselect)
            {
                var param = p as ParameterizedFieldsParameter<SortOrder>;

                if (param != null)
                {
                    // Update parameter to only sort on the selected fields, and with the sort order assigned.
                    var items = ViewModel.SelectedFields.OfType<SortFieldViewModel>();
                    // Pairs each field with its order, in selection order. For example, selecting
                    // A then B yields (A, A's order), (B, B's order). Items that are not sort
                    // field view models are skipped.
                    param.SetFields(items.Select(f => Tuple.Create(f.ActualField, (SortOrder?)f.SortOrder)));
                    return;
                }

                var fieldsParam = p as FieldsParameter;

                if (fieldsParam == null)
                {
                    return;
                }

                // Plain field lists get the fields without their orders. Any other parameter type
                // is left untouched.
                fieldsParam.SetFields(ViewModel.SelectedFields.Select(f => f.ActualField));
            }
            else
            {
                var field = ViewModel.SelectedFields.Select(f => f.ActualField).FirstOrDefault();
                if (field != null)
                {
                    ((FieldParameter)Parameter).Value = field;
                }
                else
                {
                    // With no selected field, the control's text is passed to the parameter as its
                    // value.
                    Parameter.SetValue(ViewModel.ParameterText);
                }
            }
        }
    }
}
