/*
 * Builds field collections that load their field proxies once, on a queued background task, and
 * cache them, so later enumeration, name lookup and containment tests reuse the same list. The
 * factory methods choose a variant: table fields, layer field descriptions, or a forwarder that
 * waits for another collection that is still being produced. Each collection can be awaited and
 * yields a sequence of per-field tasks. A name lookup uses the finished cache first, then an
 * optional finder delegate, and only then starts a full load.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Objects.Data
{
    internal static class FieldCollection
    {
        #region public static methods

        /// <summary>
        /// When fieldFinderFunc is given, IndexOf can answer by name without loading every field,
        /// but only while the cache has not finished loading.
        /// </summary>
        public static IFieldCollection Create(Func<IEnumerable<Field>> agpFieldsProviderFunc, Func<string, int> fieldFinderFunc = null)
        {
            return new AgpFieldCollection(agpFieldsProviderFunc, fieldFinderFunc);
        }

        public static IFieldCollection Create(Func<IEnumerable<FieldDescription>> agpFieldDescriptionsProviderFunc)
        {
            return new AgpDisplayFieldCollection(agpFieldDescriptionsProviderFunc);
        }

        /// <summary>
        /// Returns a collection at once, while the source task may still be running; every call on
        /// it waits for that task.
        /// </summary>
        public static IFieldCollection CreateAggregator(this Task<IFieldCollection> sourceFieldCollection)
        {
            return new AgpFieldCollectionAggregator(sourceFieldCollection);
        }

        #endregion

        #region private classes

        private abstract class AgpFieldCollectionBase : EnumerableBase<IField>, IFieldCollection
        {
            private readonly Func<string, int> _fieldFinderFunc;
            /// <summary>
            /// Stays null until the first enumeration, lookup or containment test, and GetFields
            /// then sets it exactly once.
            /// </summary>
            private CachedEnumerable<IField> _fields;
            protected abstract Task<IEnumerable<IField>> ObtainFieldProxies();

            protected AgpFieldCollectionBase(Func<string, int> fieldFinderFunc)
            {
                _fieldFinderFunc = fieldFinderFunc;
            }

            public TaskAwaiter<IEnumerable<Task<IField>>> GetAwaiter()
            {
                return GetFields().GetAwaiter();
            }

            public new EnumerableBase<TResult> OfType<TResult>()
            {
                return ((EnumerableBase<IField>)GetFields()).OfType<TResult>();
            }

            public async Task<int> IndexOf(string fieldName)
            {
                // A finished cache is scanned directly, so no new queued task is started.
                if (_fields != null && _fields.IsCompleted)
                {
                    IField field = await _fields.FirstOrDefault(fieldProxy => fieldProxy.Name == fieldName);
                    // Index is the position the proxy got when the field list was loaded; -1 means
                    // that no name matched exactly.
                    return field != null ? field.Index : -1;
                }

                if (_fieldFinderFunc != null)
                {
                    // The finder runs on a queued task, and its result is returned unchanged.
                    return await QueuedTask.Run(() => _fieldFinderFunc(fieldName));
                }

                // This starts or joins the cached load, and the name test is exact and
                // case-sensitive: with fields "OID" and "Name", "Name" gives 1 and "name" gives
                // -1.
                IField foundField = await GetFields().FirstOrDefault(fieldProxy => fieldProxy.Name == fieldName);
                return foundField != null ? foundField.Index : -1;
            }

            public Task<bool> Contains(IField field)
            {
                // With == on an interface type, this is reference equality, so only proxies from
                // this collection's own load are found.
                return GetFields().Any(f => f == field);
            }

            private CachedEnumerable<IField> GetFields()
            {
                // The lock makes callers that arrive at the same time share one load instead of
                // each starting its own.
                lock (this)
                {
                    return _fields ?? (_fields = QueuedTask.Run(() => ObtainFieldProxies()).ToEnumerableBase<IField>(false).Cache());
                }
            }
        }

        private sealed class AgpFieldCollection : AgpFieldCollectionBase
        {
            private readonly Func<IEnumerable<Field>> _agpFieldsProviderFunc;

            public AgpFieldCollection(Func<IEnumerable<Field>> agpFieldsProviderFunc, Func<string, int> fieldFinderFunc = null) : base(fieldFinderFunc)
            {
                _agpFieldsProviderFunc = agpFieldsProviderFunc;
            }

            protected override Task<IEnumerable<IField>> ObtainFieldProxies()
            {
                // ToList fixes the sequence once, so each proxy keeps a stable index; the third
                // field, for example, always gets index 2.
                return QueuedTask.Run(() => _agpFieldsProviderFunc().Select((field, index) => new AgpFieldProxy(field, index)).ToList().AsEnumerable<IField>());
            }
        }

        private sealed class AgpDisplayFieldCollection : AgpFieldCollectionBase
        {
            private readonly Func<IEnumerable<FieldDescription>> _agpFieldDescriptionsProviderFunc;

            public AgpDisplayFieldCollection(Func<IEnumerable<FieldDescription>> agpFieldDescriptionsProviderFunc) : base(null)
            {
                _agpFieldDescriptionsProviderFunc = agpFieldDescriptionsProviderFunc;
            }

            protected override Task<IEnumerable<IField>> ObtainFieldProxies()
            {
                // The provider is called on the thread that runs ObtainFieldProxies, which
                // GetFields places inside a queued task.
                IEnumerable<FieldDescription> fieldDescriptions = _agpFieldDescriptionsProviderFunc();
                // Select is lazy here, so proxies and their indexes come from the order in which
                // the cache enumerates the descriptions.
                return Task.FromResult(fieldDescriptions.Select((fd, index) => new AgpDisplayFieldProxy(fd, index)).AsEnumerable<IField>());
            }
        }

        private class AgpFieldCollectionAggregator : EnumerableBase<IField>, IFieldCollection
        {
            private readonly IAsyncValue<IFieldCollection> _sourceFieldCollection;

            public AgpFieldCollectionAggregator(Task<IFieldCollection> fieldCollection)
            {
                // The source task is wrapped once, and every member awaits this same value.
                _sourceFieldCollection = AsyncValue.CreateAsyncValue(() => fieldCollection, true);
            }

            public TaskAwaiter<IEnumerable<Task<IField>>> GetAwaiter()
            {
                // Every await starts a new Task.Run that waits for the source collection and then
                // for its fields; any caching is left to the source.
                return Task.Run(() => ObtainSourceFields()).ToEnumerableBase<IField>(false).GetAwaiter();
            }

            public new EnumerableBase<TResult> OfType<TResult>()
            {
                return Task.Run(async () =>
                {
                    IFieldCollection fieldCollection = await _sourceFieldCollection;
                    return await fieldCollection.OfType<TResult>();
                }).ToEnumerableBase<TResult>(false);
            }

            public async Task<int> IndexOf(string fieldName)
            {
                IFieldCollection fieldCollection = await _sourceFieldCollection;
                return await fieldCollection.IndexOf(fieldName);
            }

            public async Task<bool> Contains(IField field)
            {
                IFieldCollection fieldCollection = await _sourceFieldCollection;
                return await fieldCollection.Contains(field);
            }

            private async Task<IEnumerable<Task<IField>>> ObtainSourceFields()
            {
                IFieldCollection fieldCollection = await _sourceFieldCollection;
                return await fieldCollection;
            }
        }

        #endregion
    }
}
