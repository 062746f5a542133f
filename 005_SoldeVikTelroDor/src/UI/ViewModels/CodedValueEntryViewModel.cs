/*
 * Represents one code and description pair of a coded value domain, and writes each valid edit
 * back to the domain model at its Index. The Code and Description setters convert, store and
 * revalidate the value, and call SetValue or SetName only when the entry is bound to a position.
 * ValidateCode checks for an empty code, the owner's min/max range on non-string fields, and
 * duplicates among the owner's Entries. It flags both sides of a duplicate and clears Code errors
 * on entries whose code is no longer shared. IEditableObject snapshots the values on BeginEdit,
 * restores them through the setters on CancelEdit and revalidates on EndEdit, and other entries'
 * duplicate checks skip an entry while it is being edited.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Geoprocessing;
// (the geodatabase helpers named here are none of this version)
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
	[DebuggerDisplay("Index = {Index}, Code = {Code}, Description = {Description}")]
	public sealed class CodedValueEntryViewModel : BaseValidationViewModel, IEditableObject
	{
		/// <summary>
		/// Index -1 leaves the entry unbound, so the setters never write to the domain until Index
		/// is set within 0 to domain.Count - 1. Both validations run at once, so a new entry starts
		/// with "Invalid coded value" (null code) and "Description required" (empty description).
		/// </summary>
		public CodedValueEntryViewModel()
		{
			this.Index = -1;
			this.ValidateCode();
			this.ValidateDescription();
		}

		public bool IsBeingEdited { get; private set; }

		/// <summary>
		/// Null when there is no Owner or when the owner's Model is not a CodedValueDomain2, and
		/// every write-back and range check is skipped in that case.
		/// </summary>
		public CodedValueDomain2 Domain
		{
			get
			{
				DomainViewModel owner = this.Owner;
				return ((owner != null) ? owner.Model : null) as CodedValueDomain2;
			}
		}

		public int Index { get; set; }

		public DomainViewModel Owner { get; set; }

		/// <summary>
		/// Joins the messages of every property, Code, CodeStr and Description alike, one per line.
		/// </summary>
		public string Error => string.Join(Environment.NewLine, from msg in this.Messages.GetMessages()
			select msg.Message);

		public object Code
		{
			get
			{
				return this._code;
			}
			set
			{
				object converted = null;
				CodedValueDomain2 domain = this.Domain;
				// The short circuit means ValidateCode(value) runs only when a domain exists;
				// without one the raw value is stored unconverted.
				bool isValid = domain != null && this.ValidateCode(value);
				if (isValid)
				{
					// The converted value replaces the input, so the equality check below and the
					// value sent to the domain use the domain's converted form.
					domain.TryConvertValue(value, out converted);
					value = converted;
				}
				if (object.Equals(this._code, value))
				{
					return;
				}
				// Error listeners are told before the new value is stored.
				this.OnErrorsChanged("Code");
				this._code = value;
				if (isValid && this.Index >= 0 && this.Index < domain.Count)
				{
					domain.SetValue(this.Index, value);
				}
				this.OnPropertyChanged("Code");
				this.OnPropertyChanged("CodeStr");
				// The full validation overwrites the Code errors set by ValidateCode(value) and
				// adds the range and duplicate checks.
				this.ValidateCode();
			}
		}

		public string CodeStr => Convert.ToString(this._code);

		public string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				// Ordinal comparison, so null and the initial empty string count as different and
				// setting null still revalidates.
				if (string.Equals(this._description, value, StringComparison.Ordinal))
				{
					return;
				}
				this.OnErrorsChanged("Description");
				this._description = value;
				CodedValueDomain2 domain = this.Domain;
				if (domain != null && this.Index >= 0 && this.Index < domain.Count)
				{
					domain.SetName(this.Index, value);
				}
				this.OnPropertyChanged("Description");
				this.ValidateDescription();
			}
		}

		/// <summary>
		/// Flags every other non-editing, in-range entry with an equal code as "Duplicated coded
		/// value", unless it already has a Code error. It gives this entry "Invalid coded value" if
		/// any match was found. Owner is safe to dereference here because a non-null Domain can
		/// only come from a non-null Owner.
		/// </summary>
		internal void ValidateForDuplicatedCodedValues(IEnumerable<CodedValueEntryViewModel> codedValueViewModels)
		{
			if (codedValueViewModels == null)
			{
				throw new ArgumentNullException("codedValueViewModels");
			}
			if (this.IsCodeEmpty())
			{
				return;
			}
			CodedValueDomain2 domain = this.Domain;
			if (domain == null)
			{
				return;
			}
			IComparer comparer = domain.Comparer;
			object minValue = this.Owner.MinValue;
			object maxValue = this.Owner.MaxValue;
			bool isStringField = domain.FieldType == DomainFieldType.String;
			// String fields are never range checked. On other fields the flag starts true, so a
			// code the comparer throws on counts as out of range and the duplicate scan is
			// skipped.
			bool outOfRange = !isStringField;
			try
			{
				outOfRange = outOfRange && (comparer.Compare(this._code, minValue) < 0 || comparer.Compare(this._code, maxValue) > 0);
			}
			catch
			{
			}
			if (outOfRange)
			{
				return;
			}
			bool foundDuplicate = false;
			bool changed = false;
			foreach (CodedValueEntryViewModel codedValueEntryViewModel in codedValueViewModels)
			{
				if (codedValueEntryViewModel != this && !codedValueEntryViewModel.IsBeingEdited)
				{
					bool otherOutOfRange = !isStringField;
					try
					{
						otherOutOfRange = otherOutOfRange && (comparer.Compare(codedValueEntryViewModel.Code, minValue) < 0 || comparer.Compare(codedValueEntryViewModel.Code, maxValue) > 0);
					}
					catch
					{
					}
					if ((codedValueEntryViewModel != this) && (!codedValueEntryViewModel.IsBeingEdited) && (!otherOutOfRange) && (comparer.Compare(this._code, codedValueEntryViewModel.Code) == 0))
					{
						if (!foundDuplicate)
						{
							foundDuplicate = true;
						}
						if (!codedValueEntryViewModel.Messages.HasErrors("Code"))
						{
							if (!changed)
							{
								changed = true;
							}
							codedValueEntryViewModel.Messages.SetErrors("Code", new string[]
							{
								"Duplicated coded value"
							});
							codedValueEntryViewModel.OnPropertyChanged(new string[]
							{
								DomainViewModel.PropertyNames.HasErrors,
								"Error"
							});
						}
					}
				}
			}
			// True in two cases: a duplicate was found but no Code error exists yet, or no
			// duplicate was found but an error remains. In the second case the null message is the
			// same "no error" form that ValidateDescription uses.
			if (foundDuplicate ^ this.Messages.HasErrors("Code"))
			{
				changed = true;
				this.Messages.SetErrors("Code", new string[]
				{
					foundDuplicate ? "Invalid coded value" : null
				});
				this.OnPropertyChanged(new string[]
				{
					DomainViewModel.PropertyNames.HasErrors,
					"Error"
				});
			}
			// The owner is told to refresh its collection view only when some entry's messages
			// changed.
			if (changed)
			{
				this.Owner.OnPropertyChanged(DomainViewModel.PropertyNames.EntryCollectionView);
			}
		}

		/// <summary>
		/// Clears the Code errors and then requires a non-null value that the domain can convert.
		/// It reports the owner's range when conversion fails, and returns true only if no Code
		/// error is left.
		/// </summary>
		private bool ValidateCode(object newValue)
		{
			object converted = null;
			this.Messages.ClearErrors("Code");
			if (newValue == null)
			{
				this.Messages.SetErrors("Code", new string[]
				{
					"Coded value required"
				});
			}
			if (this.Domain != null && !this.Domain.TryConvertValue(newValue, out converted))
			{
				this.Messages.SetErrors("Code", new string[]
				{
					string.Format("Coded value out of valid range {0} - {1}", this.Owner.MinValue, this.Owner.MaxValue)
				});
			}
			this.OnPropertyChanged(new string[]
			{
				DomainViewModel.PropertyNames.HasErrors,
				"Error"
			});
			DomainViewModel owner = this.Owner;
			if (owner != null)
			{
				owner.OnPropertyChanged(DomainViewModel.PropertyNames.EntryCollectionView);
			}
			return !this.Messages.HasErrors("Code");
		}

		/// <summary>
		/// Builds a single message for this entry: invalid when empty, out of range, duplicated, or
		/// none. It also marks matching entries as duplicates and releases entries that no longer
		/// share a code.
		/// </summary>
		private void ValidateCode()
		{
			DomainViewModel domainViewModel = this.Owner;
			string text = null;
			if (this.IsCodeEmpty())
			{
				text = "Invalid coded value";
			}
			else if (domainViewModel != null)
			{
				CodedValueDomain2 domain = this.Domain;
				if (domain != null)
				{
					IComparer codedValueComparer = domain.Comparer;
					object minValue = domainViewModel.MinValue;
					object maxValue = domainViewModel.MaxValue;
					bool isStringField = domain.FieldType == DomainFieldType.String;
					bool outOfRange = !isStringField;
					try
					{
						outOfRange = outOfRange && (codedValueComparer.Compare(this._code, minValue) < 0 || codedValueComparer.Compare(this._code, maxValue) > 0);
					}
					catch
					{
					}
					if (outOfRange)
					{
						text = string.Format("Coded value out of valid range {0} - {1}", minValue, maxValue);
					}
					else
					{
						bool foundDuplicate = false;
						// If the comparer is not an IEqualityComparer, the cast yields null and
						// the Hashtable falls back to default Equals/GetHashCode.
						Hashtable hashtable = new Hashtable(domainViewModel.Entries.Count, codedValueComparer as IEqualityComparer);
						foreach (CodedValueEntryViewModel codedValueEntryViewModel in domainViewModel.Entries)
						{
							if (codedValueEntryViewModel != this && !codedValueEntryViewModel.IsBeingEdited)
							{
								bool otherOutOfRange = !isStringField;
								try
								{
									otherOutOfRange = otherOutOfRange && (codedValueComparer.Compare(codedValueEntryViewModel.Code, minValue) < 0 || codedValueComparer.Compare(codedValueEntryViewModel.Code, maxValue) > 0);
								}
								catch
								{
								}
								if (!otherOutOfRange)
								{
									if (codedValueComparer.Compare(this._code, codedValueEntryViewModel.Code) == 0)
									{
										if (!foundDuplicate)
										{
											foundDuplicate = true;
											text = "Duplicated coded value";
										}
										codedValueEntryViewModel.Messages.SetErrors("Code", new string[]
										{
											"Duplicated coded value"
										});
										codedValueEntryViewModel.OnPropertyChanged(new string[]
										{
											DomainViewModel.PropertyNames.HasErrors,
											"Error"
										});
									}
									else
									{
										// Other in-range entries are grouped by code so lone
										// entries can be found afterwards.
										List<CodedValueEntryViewModel> list = hashtable[codedValueEntryViewModel.Code] as List<CodedValueEntryViewModel>;
										if (list == null)
										{
											hashtable[codedValueEntryViewModel.Code] = (list = new List<CodedValueEntryViewModel>());
										}
										list.Add(codedValueEntryViewModel);
									}
								}
							}
						}
						// A group of exactly one entry that still has a Code error no longer has a
						// twin. For example, with A = 1 and this entry changed from 1 to 2, A sits
						// alone in bucket 1 and its duplicate error is cleared, although any other
						// Code error it held is cleared too.
						foreach (DictionaryEntry dictionaryEntry in hashtable)
						{
							List<CodedValueEntryViewModel> entries = dictionaryEntry.Value as List<CodedValueEntryViewModel>;
							if (entries != null && entries.Count == 1 && entries[0].Messages.HasErrors("Code"))
							{
								entries[0].Messages.ClearErrors("Code");
								entries[0].OnPropertyChanged(new string[]
								{
									DomainViewModel.PropertyNames.HasErrors,
									"Error"
								});
							}
						}
					}
				}
			}
			// Code and CodeStr get the same message, so a binding to either property shows it.
			this.Messages.SetErrors("Code", new string[]
			{
				text
			});
			this.Messages.SetErrors("CodeStr", new string[]
			{
				text
			});
			this.OnPropertyChanged(new string[]
			{
				DomainViewModel.PropertyNames.HasErrors,
				"Error"
			});
			if (domainViewModel != null)
			{
				domainViewModel.OnPropertyChanged(DomainViewModel.PropertyNames.EntryCollectionView);
			}
		}

		private void ValidateDescription()
		{
			this.Messages.SetErrors("Description", new string[]
			{
				string.IsNullOrWhiteSpace(this.Description) ? "Description required" : null
			});
			this.OnPropertyChanged(new string[]
			{
				DomainViewModel.PropertyNames.HasErrors,
				"Error"
			});
			DomainViewModel owner = this.Owner;
			if (owner != null)
			{
				owner.OnPropertyChanged(DomainViewModel.PropertyNames.EntryCollectionView);
			}
		}

		/// <summary>
		/// Empty means null, a whitespace-only string, or, on a string field, a non-string value
		/// whose string form is whitespace.
		/// </summary>
		public bool IsCodeEmpty()
		{
			object code = this._code;
			if (code == null)
			{
				return true;
			}
			string text = this._code as string;
			if (text != null)
			{
				return string.IsNullOrWhiteSpace(text);
			}
			DomainViewModel domainViewModel = this.Owner;
			bool isStringField = domainViewModel != null && domainViewModel.FieldType == DomainFieldType.String;
			return isStringField && string.IsNullOrWhiteSpace(Convert.ToString(this._code));
		}

		/// <summary>
		/// A repeated BeginEdit is ignored, so the snapshot from the first call is kept.
		/// </summary>
		void IEditableObject.BeginEdit()
		{
			if (this.IsBeingEdited)
			{
				return;
			}
			this.IsBeingEdited = true;
			this._codeCached = this._code;
			this._codeErrorsCached = this.Messages.GetMessages("Code").ToList<ViewModelMessage>();
			this._descriptionCached = this._description;
			this._descriptionErrorsCached = this.Messages.GetMessages("Description").ToList<ViewModelMessage>();
		}

		void IEditableObject.CancelEdit()
		{
			if (!this.IsBeingEdited)
			{
				return;
			}
			// The flag is cleared before the restore, so the restoring setters run as a normal
			// edit that other entries' duplicate checks take into account.
			this.IsBeingEdited = false;
			this.Code = this._codeCached;
			this._codeCached = null;
			if (!this._codeErrorsCached.Any<ViewModelMessage>())
			{
				this._codeErrorsCached = null;
			}
			this.Description = this._descriptionCached;
			this._descriptionCached = null;
			if (!this._descriptionErrorsCached.Any<ViewModelMessage>())
			{
				this._descriptionErrorsCached = null;
			}
		}

		/// <summary>
		/// The snapshots are dropped and both fields are revalidated, now that the entry takes part
		/// in other entries' duplicate checks again.
		/// </summary>
		void IEditableObject.EndEdit()
		{
			if (!this.IsBeingEdited)
			{
				return;
			}
			this.IsBeingEdited = false;
			this._codeCached = null;
			this._descriptionCached = null;
			this._codeErrorsCached = null;
			this._descriptionErrorsCached = null;
			this.ValidateCode();
			this.ValidateDescription();
		}

		private object _code;

		/// <summary>
		/// Starts empty rather than null, so the constructor's description check fails with
		/// "Description required".
		/// </summary>
		private string _description = string.Empty;

		private object _codeCached;

		private string _descriptionCached;

		private IEnumerable<ViewModelMessage> _codeErrorsCached;

		private IEnumerable<ViewModelMessage> _descriptionErrorsCached;

		/// <summary>
		/// Property-name strings are taken from lambda expressions through ReflectionNameHelper in
		/// the static constructor, not written as literals.
		/// </summary>
		public abstract class PropertyNames
		{
			static PropertyNames()
			{
				CodedValueEntryViewModel.PropertyNames.Code = ReflectionNameHelper.GetMemberNameWithArg<CodedValueEntryViewModel, object>((CodedValueEntryViewModel p) => p.Code);
				CodedValueEntryViewModel.PropertyNames.Description = ReflectionNameHelper.GetMemberNameWithArg<CodedValueEntryViewModel, string>((CodedValueEntryViewModel p) => p.Description);
				CodedValueEntryViewModel.PropertyNames.Error = ReflectionNameHelper.GetMemberNameWithArg<CodedValueEntryViewModel, string>((CodedValueEntryViewModel p) => p.Error);
			}

			protected PropertyNames()
			{
			}

			public static readonly string Code;

			public static readonly string Description;

			public static readonly string Error;
		}
	}
}
