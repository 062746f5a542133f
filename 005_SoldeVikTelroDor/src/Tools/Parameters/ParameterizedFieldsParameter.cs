/*
 * Holds a tool parameter's field selection, where each field can be paired with an optional
 * TParameter value, along with an output dataset type, an output workspace and a parameter list.
 * Setting SelectedParameterizedFields derives the plain field sequence, the geometry flag and
 * ValueAsText, then raises notifications. A change to the base's field list clears both
 * selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Parameters
{
	public sealed class ParameterizedFieldsParameter<TParameter> : FieldsBasedParameter where TParameter : struct
	{
		private System.Nullable<XtDatasetType> _outputDatasetType;

		private OutputWorkspaceInfo _outputWorkspace;

		private IEnumerable<IField> _selectedFields;

		private IEnumerable<System.Tuple<IField, System.Nullable<TParameter>>> _selectedParameterizedFields;

		private IEnumerable<TParameter> _parameters;

		private bool _isShapeFieldSelected;

		public ParameterizedFieldsParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required, ParameterDirection paramDirection = ParameterDirection.Input)
			: base(toolName, paramName, paramType, paramDirection)
		{
		}

		protected override void OnTypeFilterAdded(FieldType type)
		{
			base.OnTypeFilterAdded(type);
		}

		protected override void OnTypeFilterRemoved(FieldType type)
		{
			base.OnTypeFilterRemoved(type);
		}

		protected override void OnFieldsChanged()
		{
			// Clearing through the paired setter as well also resets IsShapeFieldSelected to
			// false, because the derived field sequence becomes null.
			SelectedFields = null;
			SelectedParameterizedFields = null;
		}

		public System.Nullable<XtDatasetType> OutputDatasetType
		{
			get
			{
				return _outputDatasetType;
			}
			set
			{
				// Nullable equality treats two nulls as equal, so assigning null twice raises no
				// notification.
				if (value == _outputDatasetType)
				{
					return;
				}
				_outputDatasetType = value;
				RaisePropertyChanged(() => OutputDatasetType);
			}
		}

		public IEnumerable<int> FieldsIndices
		{
			get
			{
				// Requires a non-null selection, because Enumerable.Select throws on a null
				// source.
				return _selectedFields.Select(f => f.Index);
			}
		}

		public OutputWorkspaceInfo OutputWorkspace
		{
			get
			{
				return _outputWorkspace;
			}
			set
			{
				// Compares references, so an equal but distinct instance still replaces the value
				// and raises a notification.
				if ((object)value == (object)_outputWorkspace)
				{
					return;
				}
				_outputWorkspace = value;
				RaisePropertyChanged(() => OutputWorkspace);
			}
		}

		public IEnumerable<TParameter> Parameters
		{
			get
			{
				return _parameters;
			}
			set
			{
				_parameters = value;
				RaiseValueChanged();
			}
		}

		public IEnumerable<IField> SelectedFields
		{
			get
			{
				return _selectedFields;
			}
			set
			{
				// This setter leaves the paired list and IsShapeFieldSelected as they are.
				_selectedFields = value;
				// Names are joined with no separator: fields A and B give "AB".
				ValueAsText = _selectedFields == null
					? string.Empty
					: string.Join("", _selectedFields.Select(f => f.Name));
				OnPropertyChanged(PropertyNames2.FieldProperties2.SelectedFields);
				RaiseValueChanged();
			}
		}

		public IEnumerable<System.Tuple<IField, System.Nullable<TParameter>>> SelectedParameterizedFields
		{
			get
			{
				return _selectedParameterizedFields;
			}
			set
			{
				SetSelectedParameterizedFieldsOnly(value);
				// Deferred projection over the copied pairs, so it is re-evaluated on each
				// enumeration.
				_selectedFields = _selectedParameterizedFields == null
					? null
					: _selectedParameterizedFields.Select(f => f.Item1);
				IsShapeFieldSelected = _selectedFields != null && _selectedFields.Any(f => f.FieldType == FieldType.Geometry);
				ValueAsText = _selectedFields == null
					? string.Empty
					: string.Join("", _selectedFields.Select(f => f.Name));
				OnPropertyChanged(PropertyNames2.FieldProperties2.SelectedFields);
				RaiseValueChanged();
			}
		}

		public bool IsShapeFieldSelected
		{
			get
			{
				return _isShapeFieldSelected;
			}
			private set
			{
				_isShapeFieldSelected = value;
			}
		}

		public void SetSelectedParameterizedFieldsOnly(IEnumerable<System.Tuple<IField, System.Nullable<TParameter>>> value)
		{
			// Select is deferred, so new tuples are built each time the sequence is enumerated.
			// This method raises only the property notification, not a value change.
			_selectedParameterizedFields = value != null
				? value.Select(t => System.Tuple.Create<IField, System.Nullable<TParameter>>(t.Item1, t.Item2))
				: null;
			RaisePropertyChanged(() => SelectedParameterizedFields);
		}
	}
}
