/*
 * Converts a collection change notification into a new one with the same action, whose items come
 * from an asynchronous selector. The selector gets the raw changed items and a ListChangeKind. Its
 * result is awaited through the private GetAwaiter extension, which hands off to the query's
 * GetAwaiter2, and the awaited sequence of tasks replaces the original items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class CollectionChangeExtensions
{
    /// <summary>
    /// Null event args give null, but a null selector throws first because it is checked before the
    /// args.
    /// </summary>
    public static async Task<NotifyCollectionChangedEventArgs> ProcessChangeAsync<T>(
        this NotifyCollectionChangedEventArgs eventArgs,
        Func<IEnumerable, ListChangeKind, IAwaitableQuery<T>> selector) {
        if (selector is null)
            throw new ArgumentNullException();
        if (eventArgs is null)
            return null;
        NotifyCollectionChangedAction action;
        switch (eventArgs.Action) {
            case NotifyCollectionChangedAction.Add:
                action = eventArgs.Action;
                var tasks = eventArgs.NewItems is null ? null : await selector.Invoke(eventArgs.NewItems, ListChangeKind.Added);
                return new NotifyCollectionChangedEventArgs(
                    action,
                    tasks,
                    eventArgs.NewStartingIndex);
            case NotifyCollectionChangedAction.Remove:
                action = eventArgs.Action;
                return new NotifyCollectionChangedEventArgs(
                    action,
                    eventArgs.OldItems is null ? null : await selector.Invoke(eventArgs.OldItems, ListChangeKind.Remove),
                    eventArgs.OldStartingIndex);
            // A reset with no new items stays a bare reset; otherwise the new items are mapped as
            // Added.
            case NotifyCollectionChangedAction.Reset:
                if (eventArgs.NewItems is null)
                    return new NotifyCollectionChangedEventArgs(eventArgs.Action);
                action = eventArgs.Action;
                return new NotifyCollectionChangedEventArgs(
                    action,
                    await selector.Invoke(eventArgs.NewItems, ListChangeKind.Added));
            // Replace maps both sides, new items as Added and old items as Remove, and skips
            // either side when it is null.
            case NotifyCollectionChangedAction.Replace:
                action = eventArgs.Action;
                return new NotifyCollectionChangedEventArgs(
                    action,
                    eventArgs.NewItems is null ? null : await selector.Invoke(eventArgs.NewItems, ListChangeKind.Added),
                    eventArgs.OldItems is null ? null : await selector.Invoke(eventArgs.OldItems, ListChangeKind.Remove));
            // Move maps the new items with ListChangeKind.Replaced and keeps both the new and old
            // starting indices.
            case NotifyCollectionChangedAction.Move:
                action = eventArgs.Action;
                tasks = await selector.Invoke(eventArgs.NewItems, ListChangeKind.Replaced);
                return new NotifyCollectionChangedEventArgs(
                    action,
                    tasks,
                    eventArgs.NewStartingIndex,
                    eventArgs.OldStartingIndex);
            default:
                throw new InvalidOperationException($"Invalid {nameof(NotifyCollectionChangedAction)}: {eventArgs.Action}");
        }
    }

    /// <summary>
    /// As an extension method, this lets await accept an IAwaitableQuery directly; because it is
    /// private, only awaits in this class resolve through it.
    /// </summary>
    private static TaskAwaiter<IEnumerable<Task<T>>> GetAwaiter<T>(this IAwaitableQuery<T> query) => query.GetAwaiter2();
}
