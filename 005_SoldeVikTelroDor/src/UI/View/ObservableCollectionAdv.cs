/*
 * Extends ObservableCollection with bulk add, insert and remove that change the inner list
 * directly and then raise one Reset notification rather than one per item. BeginEdit and EndEdit
 * only raise their events and do not pause notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace SoldeVik.TelroDor.UI.View
{
public class ObservableCollectionAdv<T> : ObservableCollection<T>
{
    public event EventHandler CollectionInitializing;

    public event EventHandler CollectionInitialized;

	public ObservableCollectionAdv()
	{
	}

	public ObservableCollectionAdv(List<T> list)
		: base(list)
	{
	}

	public ObservableCollectionAdv(IEnumerable<T> collection)
		: base(collection)
	{
	}

	/// <summary>
	/// Raises CollectionInitializing to attached handlers and returns quietly when there are none.
	/// </summary>
	internal void BeginEdit()
	{
		EventHandler eventHandler = CollectionInitializing;
		if (eventHandler == null)
		{
			return;
		}
		eventHandler(this, EventArgs.Empty);
	}

	internal void EndEdit()
	{
		EventHandler eventHandler = CollectionInitialized;
		if (eventHandler == null)
		{
			return;
		}
		eventHandler(this, EventArgs.Empty);
	}

	public void RemoveRange(int index, int count)
	{
		// The cast needs Items to be a List<T>, or it throws InvalidCastException; a bad index or
		// count throws before any notification is raised.
		CheckReentrancy();
		((List<T>)(object)base.Items).RemoveRange(index, count);
		OnReset();
	}

	public void AddRange(IEnumerable<T> collection)
	{
		CheckReentrancy();
		((List<T>)(object)base.Items).AddRange(collection);
		OnReset();
	}

	public void InsertRange(int index, IEnumerable<T> collection)
	{
		CheckReentrancy();
		((List<T>)(object)base.Items).InsertRange(index, collection);
		OnReset();
	}

	private void OnReset()
	{
		// Two property notifications with decoded names come before the Reset, so each bulk call
		// gives listeners one refresh.
		OnPropertyChanged(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57757));
		OnPropertyChanged(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 57668));
		OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
	}

	protected virtual void OnPropertyChanged(string propertyName)
	{
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
	}
}
}
