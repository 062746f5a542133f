/*
 * Carries the outcome of validating one field and builds a user-facing message from it. IsValid
 * depends only on ErrorType; the other flags are plain settable state. GetErrorMessage picks a
 * text by error type. When ValidNameExtractor yields a name that differs from the field's own, it
 * appends a suggestion containing that name.
 */
using System;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal
{
	public sealed class FieldValidationResult
	{
		public bool IsValid => ErrorType == FieldValidationErrorType.NoError;

		public FieldValidationErrorType ErrorType{ get; set; }

		public FieldDescriptor Field{ get; set; }

		public FieldDescriptor OtherField{ get; set; }

		public string Message{ get; set; }

		public bool IsRequiredViolation{ get; set; }

		public bool IsLengthViolation{ get; set; }

		public bool IsDomainViolation{ get; set; }

		public bool IsUniqueViolation{ get; set; }

		public bool IsFormatViolation{ get; set; }

		public string Detail{ get; set; }

		public string NewName{ get; set; }

		public bool IsNewField{ get; set; }

		public bool IsTypeCompatible{ get; set; }

		public bool IsSameType{ get; set; }

		public bool IsFieldExistInScope{ get; set; }

		public bool IsInvalid{ get; set; }

		/// <summary>
		/// A null name on either side counts as empty and the comparison ignores case, so Road
		/// against ROAD counts as unchanged, while a null Field against an extracted Road counts as
		/// changed.
		/// </summary>
		private bool NameChanged
		{
			get
			{
				string fieldName = Field?.Name;
				if (fieldName == null)
				{
					fieldName = string.Empty;
				}
				string validName = ValidNameExtractor.Extract(this);
				if (validName == null)
				{
					validName = string.Empty;
				}
				return !string.Equals(fieldName, validName, StringComparison.InvariantCultureIgnoreCase);
			}
		}

		public string GetErrorMessage(bool suppressDefault = false)
		{
			if (IsValid)
			{
				return string.Empty;
			}
			string message = string.Empty;
			switch (ErrorType)
			{
				case FieldValidationErrorType.SqlReservedWord:
					message = SharedInstanceHolder365.Invoke();
					break;
				case FieldValidationErrorType.InvalidNameLength:
					message = SharedInstanceHolder366.Invoke();
					break;
				// The duplicate-name checks run in order and the first match wins; suppressDefault
				// only silences the final fallback text.
				case FieldValidationErrorType.DuplicatedName:
					if (SharedInstanceHolder367.Invoke(this))
					{
						message = SharedInstanceHolder368.Invoke();
						break;
					}
					if (SharedInstanceHolder369.Invoke(this))
					{
						message = SharedInstanceHolder370.Invoke();
						break;
					}
					if (!SharedInstanceHolder371.Invoke(this) && (OtherField == null || !SharedInstanceHolder373.Invoke(OtherField)))
					{
						message = SharedInstanceHolder374.Invoke();
						break;
					}
					if (!SharedInstanceHolder371.Invoke(this) && !SharedInstanceHolder375.Invoke(this))
					{
						message = SharedInstanceHolder376.Invoke();
						break;
					}
					if (!suppressDefault)
					{
						message = SharedInstanceHolder377.Invoke();
					}
					break;
				case FieldValidationErrorType.InvalidCharacter:
					message = SharedInstanceHolder378.Invoke();
					break;
				// A null Message is returned here as null, not as an empty string, because the
				// empty check below hands message back unchanged.
				case FieldValidationErrorType.Custom:
					message = Message;
					break;
			}
			// Error types not listed above, and a suppressed fallback, end here with an empty
			// string and no name suggestion.
			if (string.IsNullOrEmpty(message))
			{
				return message;
			}
			if (NameChanged)
			{
				message = string.Concat(message, StringDecoder.Decode("", 58552), string.Format(SharedInstanceHolder381.Invoke(), ValidNameExtractor.Extract(this)));
			}
			return message;
		}
	}
}
