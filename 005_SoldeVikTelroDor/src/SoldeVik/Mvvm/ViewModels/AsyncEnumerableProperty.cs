using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SoldeVik.Common;

namespace SoldeVik.Mvvm.ViewModels
{
    public class AsyncEnumerableProperty<T> :
        INotifyPropertyChanged, INotifyCollectionChanged, IList<T>
    {
        public AsyncEnumerableProperty(IAsyncEnumerable<T> asyncEnumerable)
        {
            this.asyncEnumerable = asyncEnumerable ?? Enumerable.Empty<T>().ToAsyncEnumerable();
            list.CollectionChanged += (a, b) => CollectionChanged?.Invoke(this, b);
        }
        async void LoadAsyncEnumerable()
        {
            if (loadStarted)
                return;
            loadStarted = true;
            IsLoading = true;
            try
            {
                asyncEnumeratorAwaiter = asyncEnumerable.GetAwaiter();
                var asyncEnumerator = await asyncEnumeratorAwaiter.Value;
                foreach (var valueTask in asyncEnumerator)
                {
                    var observable = list;
                    var value = await valueTask;
                    observable.Add(value);
                }
                asyncTaskSource.TrySetResult(list);
            }
            catch (Exception)
            {
            }
            finally
            {
                IsLoading = false;
                IsLoaded = true;
            }
        }
        readonly TaskCompletionSource<IEnumerable<T>> asyncTaskSource = new TaskCompletionSource<IEnumerable<T>>();
        readonly ObservableCollection<T> list = new ObservableCollection<T>();
        private readonly IAsyncEnumerable<T> asyncEnumerable;
        bool loadStarted;
        TaskAwaiter<IEnumerable<Task<T>>>? asyncEnumeratorAwaiter;
        bool isLoading;
        bool isLoaded;

        public IEnumerable<T> Value { get { LoadAsyncEnumerable(); return list; } }

        public Task<IEnumerable<T>> ValueAsync => asyncTaskSource.Task;

        public bool IsLoading
        {
            get => isLoading;
            private set
            {
                isLoading = value;
                OnPropertyChanged();
            }
        }

        public bool IsLoaded
        {
            get => isLoaded;
            private set
            {
                isLoaded = value;
                OnPropertyChanged();
            }
        }

        public IAsyncEnumerable<T> AsAsyncEnumerable() => asyncTaskSource.Task.ToAsyncEnumerable();
        public TaskAwaiter<IEnumerable<Task<T>>> GetAwaiter() => AsAsyncEnumerable().GetAwaiter();

        public IAsyncEnumerable<TResult> OfType<TResult>() => AsAsyncEnumerable().Where(item => item is TResult).Select(item => (TResult)(object)item);

        public IEnumerator<T> GetEnumerator() { LoadAsyncEnumerable(); return list.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { LoadAsyncEnumerable(); return ((System.Collections.IEnumerable)list).GetEnumerator(); }

        // List methods; all are only passed to the underlying ObservableCollection object.

        /// <summary>
        /// Adds an item to the collection. This method does not await the asynchronous enumerable value.
        /// </summary>
        /// <param name="item">The object to add to the collection.</param>
        public void Add(T item) => list.Add(item);
        /// <summary>
        /// Removes all elements from the collection. This method does not await the asynchronous enumerable value.
        /// </summary>
        public void Clear() => list.Clear();
        /// <summary>
        /// Determines whether an element is in the ObservableCollection<T>. This method does not await the asynchronous enumerable value.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        /// <returns>True if item is found; false otherwise.</returns>
        public bool Contains(T item) => list.Contains(item);
        /// <summary>
        /// Copies the ObservableCollection<T> elements to an existing one-dimensional array, starting at the specified array index.
        /// </summary>
        /// <param name="array">The one-dimensional array that is the destination.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(T[] array, int arrayIndex) => list.CopyTo(array, arrayIndex);
        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">The object to remove from the collection.</param>
        /// <returns>True if it is successfully removed; false otherwise.</returns>
        public bool Remove(T item) => list.Remove(item);
        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        public int Count => list.Count;
        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly => ((IList<T>)list).IsReadOnly;
        /// <summary>
        /// Determines the index of a specific item in the IList. This method does not await the asynchronous enumerable value.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        /// <returns>The index of item if found in the collection; otherwise, -1.</returns>
        public int IndexOf(T item) => list.IndexOf(item);
        /// <summary>
        /// Inserts an item into the collection at the specified index. This method does not await the asynchronous enumerable value.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert into the collection.</param>
        public void Insert(int index, T item) => list.Insert(index, item);
        /// <summary>
        /// Removes the IList item at the specified index. This method does not await the asynchronous enumerable value.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove from the collection.</param>
        public void RemoveAt(int index) => list.RemoveAt(index);
        /// <summary>
        /// Gets or sets the element at the specified index. The setter does not await the asynchronous enumerable value.
        /// </summary>
        /// <param name="index">The zero-based index to locate the element in the collection.</param>
        /// <returns>The element at the specified index.</returns>
        public T this[int index] { get { LoadAsyncEnumerable(); return list[index]; } set => list[index] = value; }

        //INotifyCollectionChanged Members

        /// <summary>
        /// Occurs when the collection changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

       
        //INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises a PropertyChanged event (per <see cref="INotifyPropertyChanged" />).
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
