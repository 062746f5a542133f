/*
 * Contracts for records with shapes, editable rows and table queries. IShapedFeature replaces the
 * read-only Shape of IShapedRecord with a writable one. IEditableTable reports a RowState, raises
 * StateChanged, gives typed editable fields by name or definition, and saves. The table interfaces
 * combine row counts with awaitable queries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IShapedRecord : IBaseRecord, IEntity
	{
		IValueAsync<IGeometry> Shape { get; }
	}

	internal interface IShapedFeature : IShapedRecord, IBaseRecord, IEntity
	{
		new IWritableValue<IGeometry> Shape { get; }
	}

	internal interface IEditableTable : IBaseRecord, IEntity
	{
		RowState State { get; }
		event EventHandler StateChanged;
		Task<IEditableField<T>> GetField<T>(string name);
		Task<IEditableField<T>> GetField<T>(IFieldDefinition field);
		Task Save();
	}

	internal interface ITableCollection<T> : ISelectableTable<T>, IRowCount, IAwaitableQuery<T> where T : IEditableTable
	{
		Task<T> GetAll();
		Task Remove(T item);
	}

	public interface ISelectableTable<T> : IRowCount, IAwaitableQuery<T> where T : IBaseRecord
	{
		IAwaitableQuery<T> GetItems(ISourceSettings? settings = null);
		Task<ISelectableTable<T>> SelectAsync(ISourceSettings? settings = null);
	}

	public interface IRowCount
	{
		IValueAsync<long> RowsCount { get; }
	}

	public interface IAwaitableQuery<T>
	{
		/// <summary>
		/// Results come as an awaiter for a sequence of tasks, one Task&lt;T&gt; per item, so each
		/// item can be awaited on its own.
		/// </summary>
		TaskAwaiter<IEnumerable<Task<T>>> GetAwaiter2();
		IAwaitableQuery<TResult> OfType<TResult>();
	}

	internal interface IFilteredQuery<T> : IAwaitableQuery<T>
	{
		bool IsFiltered { get; }
	}
}
