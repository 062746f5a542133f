using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Tools.DomainManager
{
	/// <summary>
	/// Represents a coded values domain of an attribute.
	/// </summary>
	[DebuggerDisplay("Type = {Type}, Count = {Count}")]
	public sealed class CodedValueDomain : Domain
	{
		#region Fields
		private readonly List<CodedValue> list;
		private readonly StringComparer comparer;
		private IReadOnlyList<CodedValue> original;
		#endregion
		#region Construction
		/// <summary>
		/// Create a new instance.
		/// </summary>
		public CodedValueDomain() : base(DomainType.CodedValue)
		{
			list = new List<CodedValue>();
			comparer = StringComparer.CurrentCultureIgnoreCase;
		}
		#endregion
		#region Internals
		/// <summary>
		/// Create a new instance by converting the specified ArcGIS ProSDK domain to one supported by the application.
		/// </summary>
		/// <param name="esriDomain">An ArcGIS ProSDK coded values domain.</param>
		public CodedValueDomain(ArcGIS.Core.Data.CodedValueDomain esriDomain) : this()
		{
			// We loaded an existing domain, set the properties as seen on the disk
			HasPropertyLoaded = true;

			FieldType = ToAppFieldType(esriDomain.GetFieldType());
			DomainName = OriginalDomainName = esriDomain.GetName();
			Description = OriginalDescription = esriDomain.GetDescription();
			foreach (var entry in esriDomain.GetCodedValuePairs())
			{
				Add(entry.Key, entry.Value);
			}

			original = list.Select(cv => new CodedValue(cv.Code, cv.Name)).ToList();
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the number of coded values in the collection.
		/// </summary>
		public int Count => list.Count;
		#endregion
		#region Methods
		/// <summary>
		/// Adds a coded value to the domain.
		/// </summary>
		/// <param name="value">The value to add.</param>
		/// <param name="name">The coded name corresponding to the value.</param>
		public void Add(object value, string name)
		{
			TrySetValue(value, out var code);
			list.Add(new CodedValue(code, name));
		}
		/// <summary>
		/// Insert a coded value in the domain.
		/// </summary>
		/// <param name="index">The index where to insert the coded value.</param>
		/// <param name="value">The value to add.</param>
		/// <param name="name">The coded name corresponding to the value.</param>
		public void Insert(int index, object value, string name)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new IndexOutOfRangeException(Resources.DomainManagerInvalidIndex);
			}

			TrySetValue(value, out var code);
			list.Insert(index, new CodedValue(code, name));
		}
		/// <summary>
		/// Delete the coded value that has the number of the value as its value.
		/// </summary>
		/// <param name="value">The value to add.</param>
		/// <remarks>If the value is not found in the collection, no exception will be returned.</remarks>
		public void Delete(object value)
		{
			TrySetValue(value, out var code);
			list.RemoveAll(a => CompareValues(EditingType, a.Code, code) == 0);
		}
		/// <summary>
		/// Delete the coded value at the specified index.
		/// </summary>
		/// <param name="index">The index of the coded value to remove.</param>
		public void Delete(int index)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new IndexOutOfRangeException(Resources.DomainManagerInvalidIndex);
			}

			list.RemoveAt(index);
		}
		/// <summary>
		/// Gets the name of the coded values specified by the index.
		/// </summary>
		/// <param name="index">The index of the coded value name to get as a zero index integer</param>
		/// <returns>The coded value name corresponding to the specified index.</returns>
		public string GetName(int index)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new IndexOutOfRangeException(Resources.DomainManagerInvalidIndex);
			}

			return list[index].Name;
		}
		/// <summary>
		/// Sets the name of the coded value as specified by the index.
		/// </summary>
		/// <param name="index">The index whose name to be set as a zero-based index.</param>
		/// <param name="name">The name to assign to the coded value.</param>
		public void SetName(int index, string name)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new IndexOutOfRangeException(Resources.DomainManagerInvalidIndex);
			}

			list[index].Name = name;
		}
		/// <summary>
		/// Gets the data value as specified by the index.
		/// </summary>
		/// <param name="index">The index whose data value to be fetched as a zero-based index.</param>
		/// <returns>The data value corresponding to the specified index.</returns>
		public object GetValue(int index)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new IndexOutOfRangeException(Resources.DomainManagerInvalidIndex);
			}

			return list[index].Code;
		}
		/// <summary>
		/// Sets the data value corresponding to the specified index.
		/// </summary>
		/// <param name="index">The index whose data value to be set, as a zero-based index.</param>
		/// <param name="value">The value to assign to the coded value.</param>
		public void SetValue(int index, object value)
		{
			if (index < 0 || index >= list.Count)
			{
				throw new IndexOutOfRangeException(Resources.DomainManagerInvalidIndex);
			}

			TrySetValue(value, out var code);
			list[index].Code = code;
		}
		/// <summary>
		/// Delete all the coded values of the domain.
		/// </summary>
		public void Clear()
		{
			list.Clear();
		}
		/// <summary>
		/// Sort the coded values in alphabetical order byt their name.
		/// </summary>
		/// <param name="descending">Set to True to sort in descending order; set to False to sort in ascending order.</param>
		public void SortByName(bool descending)
		{
			list.Sort((a, b) =>
			{
				var result = comparer.Compare(a.Name, b.Name);
				return (descending ? -1 : 1) * (result != 0 ? result : CompareValues(EditingType, a.Code, b.Code));
			});
		}
		/// <summary>
		/// Sort the coded values by their value.
		/// </summary>
		/// <param name="descending">Set to True to sort in descending order; set to False to sort in ascending order.</param>
		public void SortByValue(bool descending)
		{
			list.Sort((a, b) =>
			{
				var result = CompareValues(EditingType, a.Code, b.Code);
				return (descending ? -1 : 1) * (result != 0 ? result : comparer.Compare(a.Name, b.Name));
			});
		}
		/// <summary>
		/// Validate if some properties have been modified since they have been loaded.
		/// </summary>
		/// <returns>True if the domain needs to be saved; otherwise returns false.</returns>
		public override bool DoesNeedSave()
		{
			if (base.DoesNeedSave() || original == null || Count != original.Count)
			{
				return true;
			}

			for (var i = 0; i < Count; i++)
			{
				if (list[i].Name != original[i].Name || CompareValues(EditingType, list[i].Code, original[i].Code) != 0)
				{
					return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Reset the expected state to the current state.
		/// </summary>
		public override void Reset()
		{
			if (!DoesNeedSave())
			{
				return;
			}

			base.Reset();
			list.Clear();
			foreach (var item in original)
			{
				Add(item.Code, item.Name);
			}
		}
		/// <summary>
		/// Set the domain in the original state, as if it had just been loaded from disk.
		/// The domain status cannot be cancelled after this call.
		/// </summary>
		public override void DropOriginalState()
		{
			// The user wants to confirm the change, we drop the original values
			base.DropOriginalState();
			original = null;
		}
		/// <summary>
		/// Returns True if the specified value is a coded value of the coded values domain; otherwise returns False.
		/// </summary>
		/// <param name="value">The value to be validated.</param>
		/// <returns>True if the value is acceptable; otherwise returns False.</returns>
		public override bool MemberOf(object value)
		{
			// We're forcing casting to match one of the value available in the domain
			// But there are some cases where it will be unable to convert properly and will create some compare error
			// For example, trying to convert a string value into an integer type
			return TrySetValue(value, out var code) && list.Any(a => CompareValues(EditingType, a.Code, code) == 0);
		}
		/// <summary>
		/// Respond to the Fieldtype changed.
		/// </summary>
		protected override void FieldTypeChanged()
		{
			FixEditOptionsValues();

			// Convert the data type
			foreach (var cv in list)
			{
				cv.Code = TrySetValue(cv.Code, out var code) ? code : GetDefaultValue(this);
			}
		}
		/// <summary>
		/// Return True if the domain supports the merge policy; otherwise returns False.
		/// </summary>
		/// <param name="mergePolicy">The merge policy to consider.</param>
		/// <returns>True if the domain supports the merge policy; otherwise returns False.</returns>
		public override bool IsMergePolicySupported(DomainMergePolicy mergePolicy)
		{
			return mergePolicy == DomainMergePolicy.DefaultValue;
		}
		/// <summary>
		/// Return True if the domain supports the split policy; otherwise returns False.
		/// </summary>
		/// <param name="splitPolicy">The split policy to consider.</param>
		/// <returns>True if the domain supports the split policy; otherwise returns False.</returns>
		public override bool IsSplitPolicySupported(DomainSplitPolicy splitPolicy)
		{
			return splitPolicy == DomainSplitPolicy.Duplicate || splitPolicy == DomainSplitPolicy.DefaultValue;
		}
		/// <summary>
		/// Apply the coded values from the list.
		/// </summary>
		public void ApplyCodedValues()
		{
			original = list.Select(cv => new CodedValue(cv.Code, cv.Name)).ToList();
		}
		#endregion
		#region Sub-class definition
		/// <summary>
		/// Represent a pair value of a code with a name.
		/// </summary>
		[DebuggerDisplay("Code = {Code}, Name = {Name}")]
		[Serializable]
		private class CodedValue
		{
			/// <summary>
			/// Create a new instance.
			/// </summary>
			public CodedValue(object code, string name)
			{
				Code = code;
				Name = name;
			}
			/// <summary>
			/// Gets or sets the pair value.
			/// </summary>
			public object Code { get; set; }
			/// <summary>
			/// Gets or sets the pair name.
			/// </summary>
			public string Name { get; set; }
		}
		#endregion
	}
}
