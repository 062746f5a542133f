/*
 * Shows the entries of a typed parameter set as a filterable list of selectable variables, each
 * carrying a field name, and keeps the set's Lookup in step with what the user ticks. The
 * constructor builds one Variable per description entry and wraps the list in a ListCollectionView
 * filtered to the active keys. It then subscribes to each variable and to the set's property, host
 * and validation events. Selection edits end in NotifyParameterSelectionChanged, which writes
 * SelectedParameters back to the set and starts validation; validation results return as
 * per-variable messages that Error and Warning join. When a host data source changes, the field
 * list is rebuilt and filtered by the field types the current variable accepts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ParametersSelectorViewModel<TParam> : ParametersSelectorViewModel
       where TParam : struct
    {
        /// <summary>
        /// Depth of bulk selection updates; while it is above zero NotifyParameterSelectionChanged
        /// returns at once, so a loop that flips many IsSelected values causes no per-variable
        /// write-back and the caller notifies once after decrementing.
        /// </summary>
        private int _selectionChangingCounter = 0;

        private readonly IParameterSet<TParam> _parameter;
        private readonly ObservableCollection<Variable> _parametersList;
        /// <summary>
        /// When true, InitializeFields also binds each active variable to the field whose name
        /// matches its FieldName.
        /// </summary>
        private readonly bool _initParams;
        /// <summary>
        /// Null or empty means every described key counts as active, as the ActiveParameters getter
        /// shows.
        /// </summary>
        private IEnumerable<TParam> _activeParameters;
        private readonly ObservableCollection<FieldViewModelSimple> _fields = new ObservableCollection<FieldViewModelSimple>();

        /// <summary>
        /// Tri-state: true when all active variables are selected, false when none are, null when
        /// mixed.
        /// </summary>
        private bool? _selectAll = false;
        /// <summary>
        /// Field types allowed through FilterFields; null applies no type restriction.
        /// </summary>
        private HashSet<FieldType> _fieldTypes;

        public ParametersSelectorViewModel(IParameterSet<TParam> parameter, bool initParams = false)
            : base(parameter)
        {
            _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
            _initParams = initParams;

            // The variables built here are subscribed by hand, because the CollectionChanged
            // handler is attached only after the collection is filled and never sees these items.
            List<Variable> variables = _parameter.Descriptions.Select(d => new Variable(d.Key, d.Value)).ToList();
            foreach (Variable variable in variables)
            {
                variable.SelectionChanged += OnParameterSelectionChanged;
                variable.FieldNameChanged += OnParameterFieldNameChanged;
            }

            _parametersList = new ObservableCollection<Variable>(variables);
            ListCollectionView parametersView = new ListCollectionView(_parametersList);
            parametersView.Filter = FilterParameter;
            Parameters = parametersView;
            // Clearing the current item before CurrentChanged is hooked leaves FieldTypes null
            // until the user picks a variable.
            Parameters.MoveCurrentTo(null);
            _parametersList.CollectionChanged += OnParametersListCollectionChanged;
            Parameters.CurrentChanged += OnParametersCurrentChanged;
            // The getter of ActiveParameters still falls back to all described keys here, so every
            // variable is visible while the initial Lookup is applied; the next line then
            // deselects those outside Items.
            SelectedParameters = _parameter.Lookup;
            ActiveParameters = _parameter.Items;
            // Hooked only after the initial assignments, so their write-backs to Lookup cannot
            // re-enter ParameterPropertyChangedHandler during construction.
            _parameter.PropertyChanged += ParameterPropertyChangedHandler;
            ((ToolParameter2)_parameter).HostChanged += ParameterDependencyChangedHandler;
            ((ToolParameter2)_parameter).Validated += ParameterValidatedHandler;
            Fields = CollectionViewSource.GetDefaultView(_fields);
            // Live filtering re-runs FilterFields when a field's IsSelected changes, without a
            // manual Refresh.
            if (Fields is ICollectionViewLiveShaping collectionView)
            {
                collectionView.IsLiveSorting = true;
                collectionView.IsLiveFiltering = true;
                collectionView.LiveFilteringProperties.Add(FieldViewModelSimple.PropertyNames.IsSelected);
            }

            Fields.Filter = FilterFields;
            ClearSelection();
        }

        public IEnumerable<TParam> ActiveParameters
        {
            // With no explicit active set, or an empty one, all description keys are active;
            // setting an empty Items therefore shows every parameter rather than none.
            get
            {
                return (_activeParameters?.Any() == true)
                    ? _activeParameters
                    : _parameter.Descriptions.Keys;
            }
            set
            {
                // The snapshot keeps the filter stable if the source sequence changes later and
                // stops Any and Contains from re-running a lazy query.
                _activeParameters = value?.ToArray();
                // Refresh re-applies FilterParameter, so EnumerateActiveParameters reflects the
                // new keys before the deselection loop below.
                Parameters?.Refresh();
                _selectionChangingCounter++;
                try
                {
                    // The whole source minus the visible items gives the hidden variables; they
                    // are unticked so they come back unselected if reactivated, and the raised
                    // counter holds back their per-item notifications.
                    foreach (var parameter in Parameters.SourceCollection.OfType<Variable>().Except(EnumerateActiveParameters))
                    {
                        parameter.IsSelected = false;
                    }
                }
                finally
                {
                    _selectionChangingCounter--;
                }

                NotifyParameterSelectionChanged();
            }
        }

        public IReadOnlyDictionary<TParam, string> SelectedParameters
        {
            // Only visible, selected variables are included, keyed by their key cast to TParam and
            // mapped to their current FieldName.
            get => EnumerateActiveParameters
                .Where(p => p.IsSelected)
                .ToDictionary(p => (TParam)p.Key, p => p.FieldName);
            set
            {
                _selectionChangingCounter++;
                try
                {
                    // fieldName is shared across iterations but only applied when TryGetValue
                    // succeeded; e.g. value {A:"x"} with active A and B selects A with FieldName
                    // "x" and deselects B, keeping B's old name. A null value deselects every
                    // active variable.
                    string fieldName = null;
                    foreach (Variable parameter in EnumerateActiveParameters)
                    {
                        parameter.IsSelected = value?.TryGetValue((TParam)parameter.Key, out fieldName) == true;
                        if (parameter.IsSelected)
                        {
                            parameter.FieldName = fieldName;
                        }
                    }
                }
                finally
                {
                    _selectionChangingCounter--;
                }

                NotifyParameterSelectionChanged(true);
            }
        }

        public IEnumerable<FieldType> FieldTypes
        {
            get => _fieldTypes;
            set
            {
                // Copying into a HashSet makes the Contains check in FilterFields constant time;
                // Refresh re-filters Fields at once.
                _fieldTypes = value is null
                    ? null
                    : new HashSet<FieldType>(value);
                Fields.Refresh();
            }
        }

        public override bool Complete
        {
            get
            {
                // Complete requires the base check, no joined error text, and, for an empty set, a
                // parameter kind of Optional.
                var parent = base.Complete;

                if (!parent)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(Error))
                {
                    return false;
                }

                if (_parameter.IsEmpty2)
                {
                    return _parameter.Kind == ParameterType.Optional;
                }

                return true;
            }
        }

        public bool? SelectAll
        {
            get => _selectAll;
            set
            {
                // Comparing the nullable values returns early for null to null as well as for
                // equal booleans.
                if (_selectAll == value)
                {
                    return;
                }

                int changeCount = 0;

                _selectionChangingCounter++;
                try
                {
                    // A null value only stores the mixed state and touches no variable; true or
                    // false flips each mismatched active variable, e.g. three active with one
                    // selected and value true gives changeCount 2.
                    if (value.HasValue)
                    {
                        foreach (var parameter in EnumerateActiveParameters.Where(v => v.IsSelected != value.GetValueOrDefault()))
                        {
                            changeCount++;
                            parameter.IsSelected = value.GetValueOrDefault();
                        }
                    }

                    OnPropertyChanging(() => SelectAll);
                    _selectAll = value;
                    OnPropertyChanged(() => SelectAll);
                }
                finally
                {
                    _selectionChangingCounter--;
                }

                // false keeps the value just stored instead of recomputing it; with no changes
                // nothing is written back to the set.
                if (changeCount > 0)
                {
                    NotifyParameterSelectionChanged(false);
                }
            }
        }


        /// <summary>
        /// Enumerating the view yields only the items that pass FilterParameter, in view order.
        /// </summary>
        private IEnumerable<Variable> EnumerateActiveParameters => Parameters?.OfType<Variable>() ?? Enumerable.Empty<Variable>();

        public override string Error
        {
            get
            {
                string result = string.Empty;

                // Each error becomes "DisplayName: Message", joined by newlines; with no errors
                // the result is empty, which Complete reads as valid.
                result = string.Join(Environment.NewLine, EnumerateActiveParameters.SelectMany(v => v.Messages.GetErrors()
                    .Select(e => $"{v.Description.DisplayName}: {e.Message}")));

                return result;
            }
        }

        public override string Warning
        {
            get
            {
                string result = string.Empty;

                result = string.Join(Environment.NewLine, EnumerateActiveParameters.SelectMany(v => v.Messages.GetWarnings()
                    .Select(e => $"{v.Description.DisplayName}: {e.Message}")));

                return result;
            }
        }

        protected override void OnShowWarningsChanged()
        {
            // The whole source collection is updated, hidden variables included, so a variable
            // that becomes active again shows warnings consistently.
            foreach (Variable variable in Parameters.SourceCollection.Cast<Variable>())
            {
                variable.ShowWarnings = ShowWarnings;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // When the object is already disposed or not disposing, only the base runs.
            if (IsDisposed || !disposing)
            {
                base.Dispose(disposing);
                return;
            }

            // Detaches every handler attached in the constructor and per variable, so the set and
            // the variables stop referring to this view model.
            _parametersList.CollectionChanged -= OnParametersListCollectionChanged;
            Parameters.CurrentChanged -= OnParametersCurrentChanged;
            if (Parameters != null)
            {
                foreach (Variable variable in Parameters.SourceCollection)
                {
                    variable.SelectionChanged -= OnParameterSelectionChanged;
                    variable.FieldNameChanged -= OnParameterFieldNameChanged;
                }
            }

            _parameter.PropertyChanged -= ParameterPropertyChangedHandler;
            ((ToolParameter2)_parameter).HostChanged -= ParameterDependencyChangedHandler;
            ((ToolParameter2)_parameter).Validated -= ParameterValidatedHandler;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Unselected active variables first have their names marked valid; then per-key logs go to
        /// each variable when the result is per-key, and all messages are cleared otherwise. A key
        /// without an IMessageLog result leaves that variable's messages as they were.
        /// </summary>
        private void ParameterValidatedHandler(IParameter parameter, IMessageLog validationResult)
        {
            try
            {
                foreach (Variable variable in EnumerateActiveParameters.Where(p => !p.IsSelected))
                {
                    variable.MarkNameAsValid();
                }

                if (validationResult is IValidationResultSet<TParam> results)
                {
                    foreach (Variable variable in EnumerateActiveParameters)
                    {
                        if (results[(TParam)variable.Key] is IMessageLog result)
                        {
                            variable.UpdateMessages(result);
                        }
                    }
                }
                else
                {
                    foreach (Variable variable in EnumerateActiveParameters)
                    {
                        variable.UpdateMessages(null);
                    }
                }
            }
            catch
            {
            }

            // The overall log reaches the base whichever branch ran above.
            SetMessages("Parameter validation", validationResult, true);
        }

        private async void ParameterDependencyChangedHandler(IParameter parameter)
        {
            // Only changes to this set's own host parameters are handled.
            if (!_parameter.HostParameters.Contains(parameter))
            {
                return;
            }

            // The field list is rebuilt only when the host is a data source whose current
            // selection exposes fields; other hosts keep the existing list.
            if (parameter is IDataSourceCollection2 varPar && varPar.Selected is IFieldSource ioDescr)
            {
                InitializeFields(ioDescr.Fields);
            }

            MakeValid();
            await Validate();

            // SelectedItems is cleared only after validation has finished.
            ClearSelection();
        }

        private void ParameterPropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            string propName = e.PropertyName;
            // A null or empty property name means all properties changed, so every branch below
            // runs.
            bool allPropertiesChanged = string.IsNullOrEmpty(propName);

            if (allPropertiesChanged || propName == IParameterSet<TParam>.FieldNames.Names)
            {
                ActiveParameters = _parameter.Items;
            }

            if (allPropertiesChanged || propName == IParameterSet<TParam>.FieldNames.Values)
            {
                // The raised counter stops the SelectedParameters setter from notifying, so the
                // Lookup just read is not written back and validation does not rerun; only the
                // SelectAll state is recomputed.
                _selectionChangingCounter++;
                try
                {
                    SelectedParameters = _parameter.Lookup;
                    UpdateSelectAllState();
                }
                finally
                {
                    _selectionChangingCounter--;
                }
            }

            if (allPropertiesChanged || propName == IParameterSet<TParam>.FieldNames.Descriptions)
            {
                // Every active variable is ticked before the variable list is reconciled. A sender
                // that is not an EnumChoiceParameter yields null descriptions, which
                // UpdateDescriptions treats as empty and so removes every variable.
                SelectAll = true;
                var descrptionsPropertySource = sender as EnumChoiceParameter<TParam>;
                IDictionary<TParam, ParameterDescription> descriptions = descrptionsPropertySource is null
                    ? null
                    : descrptionsPropertySource.Descriptions;
                UpdateDescriptions(descriptions);
            }
        }

        private void OnParameterSelectionChanged(object sender, EventArgs e)
        {
            NotifyParameterSelectionChanged();
        }

        private void OnParameterFieldNameChanged(object sender, EventArgs e)
        {
            NotifyParameterSelectionChanged();
        }

        private void OnParametersCurrentChanged(object sender, EventArgs e)
        {
            if (Parameters.CurrentItem is not Variable variable)
            {
                return;
            }

            FieldType parameterFieldType = variable.Description.FieldType;
            // Hard-specified types allow only the parameter's own type; editing types other than
            // Existing allow related types; Existing allows convertible types. The result becomes
            // FieldTypes and re-filters Fields.
            IReadOnlyList<FieldType> fieldTypes = variable.Description.IsFieldTypeHardSpecified
                ? new FieldType[] { parameterFieldType }
                : variable.Description.EditingTypes != XtParameterEditingType.Existing
                    ? FieldTypeHelper.GetRelatedTypes(parameterFieldType)
                    : FieldTypeHelper.GetConvertibleTypes(parameterFieldType);
            FieldTypes = fieldTypes;
        }

        private void OnParametersListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove change subscriptions; Replace, Move and Reset pass through
            // without action.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    IEnumerable<Variable> newVariables = e.NewItems?.OfType<Variable>() ?? Enumerable.Empty<Variable>();
                    foreach (var variable in newVariables)
                    {
                        variable.SelectionChanged += OnParameterSelectionChanged;
                        variable.FieldNameChanged += OnParameterFieldNameChanged;
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    IEnumerable<Variable> oldVariables = e.OldItems?.OfType<Variable>() ?? Enumerable.Empty<Variable>();
                    foreach (var variable in oldVariables)
                    {
                        variable.SelectionChanged -= OnParameterSelectionChanged;
                        variable.FieldNameChanged -= OnParameterFieldNameChanged;
                    }

                    break;
            }
        }

        private void UpdateDescriptions(IDictionary<TParam, ParameterDescription> descriptions)
        {
            // Reconciles the variable list with the dictionary. For example, current {A,B} and
            // descriptions {B,C} remove A, add C, reset B's FieldName to its DefaultFieldName and
            // give changeCount 2.
            SelectedItems.Clear();

            IDictionary<TParam, ParameterDescription> parametersDescriptions = descriptions
                                                                               ?? new Dictionary<TParam, ParameterDescription>();
            // The snapshot is taken before removals and additions, so the FieldName reset below
            // touches only variables that already existed.
            Variable[] currentVariables = Parameters.SourceCollection?.OfType<Variable>().ToArray()
                                          ?? Array.Empty<Variable>();
            int changeCount = 0;

            Variable variable;
            foreach (Variable current in currentVariables.Where(x => !parametersDescriptions.ContainsKey((TParam)x.Key)))
            {
                if (_parametersList.Remove(current))
                {
                    changeCount++;
                }
            }

            foreach (var currentParameter in parametersDescriptions.Where(kv => !currentVariables.Any(v =>
                         object.Equals(v.Key, kv.Key))))
            {
                variable = new Variable(currentParameter.Key, currentParameter.Value);
                variable.SelectionChanged += OnParameterSelectionChanged;
                variable.FieldNameChanged += OnParameterFieldNameChanged;
                _parametersList.Add(variable);
                changeCount++;
            }

            foreach (var parameter in currentVariables)
            {
                if (parametersDescriptions.TryGetValue((TParam)parameter.Key, out ParameterDescription description))
                {
                    parameter.FieldName = description.DefaultFieldName;
                }
            }

            // The current item is cleared, but FieldTypes keeps the last restriction.
            Parameters.MoveCurrentTo(null);
            // SelectAll is recomputed only when membership changed.
            if (changeCount > 0)
            {
                UpdateSelectAllState();
            }
        }

        private bool FilterFields(object item)
        {
            // Items that are not FieldViewModelSimple, hidden fields and fields of disallowed
            // types are rejected.
            if (!(item is FieldViewModelSimple fieldViewModel))
            {
                return false;
            }

            if (!fieldViewModel.IsVisible)
            {
                return false;
            }

            if (FieldTypes != null && !FieldTypes.Contains(fieldViewModel.Type))
            {
                return false;
            }

            return true;
        }

        private void InitializeFields(IFieldDefinition[] fields)
        {
            _fields.Clear();
            IFieldDefinition[] parseParams = fields;
            // Null input leaves the field list empty and binds nothing.
            if (parseParams == null)
            {
                return;
            }

            foreach (IFieldDefinition param in parseParams)
            {
                _fields.Add(new FieldViewModelSimple(param));
            }

            if (!_initParams)
            {
                return;
            }

            foreach (Variable parameter in Parameters.OfType<Variable>())
            {
                string name = parameter.FieldName;
                // Lookups run in order: a case-insensitive full-name match, then a dotless-name
                // match, then a match on the last dot segment. For example, FieldName "depth"
                // binds to "Well.Depth" through the last lookup; with no match Field becomes null.
                FieldViewModelSimple fieldViewModel =
                    _fields.FirstOrDefault(x => string.Compare(x.Model.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    ?? _fields.FirstOrDefault(x => !x.Model.Name.Contains('.') && string.Compare(x.Model.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                    ?? _fields.FirstOrDefault(x => string.Compare(x.Model.Name.Split('.').Last(), name, StringComparison.OrdinalIgnoreCase) == 0);
                parameter.Field = fieldViewModel;
            }
        }

        private void ClearSelection()
        {
            // SelectedItems comes from the base and may be null, in which case nothing is cleared.
            ObservableCollection<Variable> items = SelectedItems;
            if (items == null)
            {
                return;
            }

            items.Clear();
        }

        /// <summary>
        /// Powiadamia o zmianach w zaznaczeniach parametrów
        /// </summary>
        private void NotifyParameterSelectionChanged(bool forceUpdateSelectAllState = true)
        {
            if (_selectionChangingCounter > 0)
            {
                return;
            }

            if (forceUpdateSelectAllState)
            {
                UpdateSelectAllState();
            }

            // The event is raised first, then the current selection is pushed to the set's Lookup,
            // unselected names are reset and validation is started.
            OnPropertyChanged("ParametersSelection");
            _parameter.Lookup = SelectedParameters;
            MakeValid();
            Validate();
        }

        private bool FilterParameter(object obj)
        {
            if (!(obj is Variable variable) || ActiveParameters == null)
            {
                return false;
            }

            // The variable's key is cast to TParam to test membership in the active keys.
            return ActiveParameters.Contains((TParam)variable.Key);
        }

        private void UpdateSelectAllState()
        {
            // With no active variables All returns true, so an empty list shows SelectAll as true.
            bool all = EnumerateActiveParameters.All(p => p.IsSelected);
            if (all)
            {
                _selectAll = true;
            }
            else if (EnumerateActiveParameters.All(p => !p.IsSelected))
            {
                _selectAll = false;
            }
            else
            {
                _selectAll = null;
            }

            // The field is set directly and only PropertyChanged is raised, skipping the setter's
            // loop over variables.
            OnPropertyChanged(nameof(SelectAll));
        }

        private void MakeValid()
        {
            foreach (Variable variable in EnumerateActiveParameters.Where(p => !p.IsSelected))
            {
                variable.MarkNameAsValid();
            }
        }

        private Task Validate()
        {
            return ((ToolParameter2)_parameter).Validate();
        }
    }
}
