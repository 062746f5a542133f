/*
 * Reads one field of an ArcGIS Row on the QueuedTask, where ArcGIS Pro requires row access, and
 * wraps it as an IFieldValue<T>. A DBNull becomes a value whose HasValue is false. The field
 * definition is not read here; its factory is handed on to DeferredFactory.Create.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal static class RowValueExtensions
	{
		public static Task<IFieldValue<T>> GetValueByIndexAsync<T>(this Row row, int index, Func<Task<IFieldDefinition>> types)
		{
			return QueuedTask.Run<IFieldValue<T>>(() => 
			{
				var value = row[index];
				// A database null gives a DeferredValue with HasValue false. Otherwise the boxed
				// value is cast to T, so a type mismatch throws InvalidCastException and faults
				// the returned task.
				if (value == DBNull.Value)
					return new DeferredValue<T>(types); // null

				return new DeferredValue<T>(types, (T)value);
			}, TaskCreationOptions.None);
		}
		
		public static Task<IFieldValue<T>> GetValueByNameAsync<T>(this Row row, string fieldName, Func<Task<IFieldDefinition>> types)
		{
			return QueuedTask.Run<IFieldValue<T>>(() => 
			{
				var value = row[fieldName];
				if (value == DBNull.Value)
					return new DeferredValue<T>(types); // null

				return new DeferredValue<T>(types, (T)value);
			}, TaskCreationOptions.None);
		}

		private class DeferredValue<T0> : IFieldValue<T0>
		{
			readonly T0 fValue;
			readonly IValueAsync<IFieldDefinition> fFieldTypes;
			readonly bool fHasValue;

			public DeferredValue(Func<Task<IFieldDefinition>> fieldTypes)
			{
				this.fFieldTypes = DeferredFactory.Create<IFieldDefinition>(fieldTypes, false);
			}

			public DeferredValue(Func<Task<IFieldDefinition>> fieldTypes, T0 value) : this(fieldTypes)
			{
				this.fValue = value;
				this.fHasValue = true;
			}

			public IValueAsync<IFieldDefinition> Field => fFieldTypes;

			public bool HasValue => fHasValue;

			public T0 Value 
			{
				get
				{
					lock (this)
					{
						// Reading Value of a null field throws, so callers must check HasValue
						// first.
						if (HasValue == false)
							throw new InvalidOperationException(nameof(Value));

						return fValue;
					}
				}
			}
		}
	}
}
