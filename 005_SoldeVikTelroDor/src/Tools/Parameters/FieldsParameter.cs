/*
 * Provides a field-selection parameter whose chosen fields are kept as text. Setting
 * SelectedFields writes their names, joined by semicolons, into ValueAsText, while
 * SelectedFieldNames splits that text back apart and DisplayValue joins the selected names with
 * spaces. Whenever the base class accepts a different field list, the selection is reset to empty,
 * and a host change clears the text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;


namespace SoldeVik.TelroDor.Tools.Parameters
{
	public class FieldsParameter : FieldsBasedParameter, IFieldsParameter
	{
		#region Variables

		private IEnumerable<IField> _fields;

		#endregion

		// -------------------------------------------------------------------------

		#region Constructor

		public FieldsParameter(string toolName, string paramName, ParameterType paramType = ParameterType.Required, ParameterDirection paramDirection = ParameterDirection.Input)
			: base(toolName, paramName, paramType, paramDirection)
		{
			// Each HostChanged event clears the stored text, so names chosen before the host
			// changed are not kept.
			this.HostChanged += this.OnReset;
		}

		#endregion

		// -------------------------------------------------------------------------

		#region Properties

		// -------------------------------------------------------------------------

		private void OnReset(IParameter parameter)
		{
			this.ValueAsText = string.Empty;
		}

		// -------------------------------------------------------------------------

		public override string DisplayValue =>
			string.Join(" ", this.SelectedFields?.Select(f => f.Name) ?? Enumerable.Empty<string>());

		// -------------------------------------------------------------------------

		protected override void OnFieldsChanged()
		{
			// Going through the setter writes an empty ValueAsText and raises its change
			// notifications.
			this.SelectedFields = Enumerable.Empty<IField>();
		}

		// -------------------------------------------------------------------------

		public IEnumerable<IField> SelectedFields
		{
			get => _fields;
			set
			{
				_fields = value;

				// Example: fields named A and B give "A;B"; an empty selection and null both give
				// an empty string.
				this.ValueAsText = _fields == null
					? string.Empty
					: string.Join(";", this._fields.Select(_ => _.Name));

				this.OnPropertyChanged(nameof(this.SelectedFields));
				// DisplayValue is computed from SelectedFields, so its change is announced here
				// too.
				this.OnPropertyChanged(nameof(this.DisplayValue));
			}
		}

		// -------------------------------------------------------------------------

		public IEnumerable<string> SelectedFieldNames
		{
			get
			{
				// Reads the stored text rather than SelectedFields, so it reflects whatever text
				// is held, not only what the setter wrote.
				var text = this.ValueAsText;

				var result = text == null
					? null
					: this.ValueAsText.Split(';');

				return result ?? Enumerable.Empty<string>();
			}
		}

		// -------------------------------------------------------------------------

		protected override void OnTypeFilterAdded(FieldType type) => this.AddFilter(type);

		// -------------------------------------------------------------------------

		protected override void OnTypeFilterRemoved(FieldType type) => this.RemoveFilter(type);

		// -------------------------------------------------------------------------

		public override Task SetAsText(string text)
		{
			return base.SetAsText(text);
		}

		// -------------------------------------------------------------------------

		#endregion
	}
}
