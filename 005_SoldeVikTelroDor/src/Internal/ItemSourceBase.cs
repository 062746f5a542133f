/*
 * Keeps two lists of data sources: every current item, and a registered subset that Items exposes
 * for direct editing. Subclasses supply loading from a path, a drop target and a title.
 * AddPathsAsync and ReplaceAsync load through LoadItemAsync and keep both lists in step.
 * Validation runs the added rules in order and reports the first log with errors or warnings
 * through the Validated event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal {
    public abstract class ItemSourceBase : IDataSourceCollection, IValidatable {

        /// <summary>
        /// Every current item, registered or not, in insertion order; ReadOnlyItems exposes it.
        /// </summary>
        private readonly List<IDataSource> featureClasses = new List<IDataSource>();
        /// <summary>
        /// Only items added with registered set to true; Remove and ReplaceAsync update it
        /// alongside featureClasses.
        /// </summary>
        private readonly List<IDataSource> selectedFeatureClasses = new List<IDataSource>();
        private readonly List<Func<Task<IMessageLog?>>> validationRules = new List<Func<Task<IMessageLog?>>>();

        public abstract IDataSourceDropTarget GetDropTarget();

        public abstract string GetTitle();

        internal abstract Task<IDataSource> LoadItemAsync(string path);

        public IReadOnlyList<IDataSource> ReadOnlyItems => featureClasses;

        public IList<IDataSource> Items => selectedFeatureClasses;

        public async Task<IDataSource[]> AddPathsAsync(params string[] paths) {

            // Collects only the items this call added, so skipped paths are absent from the
            // returned array.
            var featureClasses = new List<IDataSource>(paths.Length);

            // existing layer names
            var existingLayerNames = new HashSet<string>(
                ReadOnlyItems.Select(x => x.Identifier.ToLower())
            );

            foreach (var p in paths) {

                if (String.IsNullOrWhiteSpace(p)) {
                    continue;
                }

                // check if a layer with the same name is already added
                var name = p.ToLower();
                // The lowercased path is compared against each existing item's lowercased
                // Identifier; adding the name afterwards also makes a path repeated within one
                // call, even in different case, load once.
                if (existingLayerNames.Contains(name)) {
                    continue;
                }

                var layer = await LoadItemAsync(p);
                if (layer == null) {
                    continue;
                }

                // Items added from paths are always registered.
                AddItem(layer, true);
                existingLayerNames.Add(name);
                featureClasses.Add(layer);
            }

            return featureClasses.ToArray();
        }

        public void AddItem(IDataSource a, bool registered) {

            featureClasses.Add(a);
            if (registered) {
                selectedFeatureClasses.Add(a);
            }
        }

        public void Remove(IDataSource a) {
            featureClasses.Remove(a);
            selectedFeatureClasses.Remove(a);
        }

        public async Task<IDataSource> ReplaceAsync(IDataSource a, string path) {

            var featureClass = await LoadItemAsync(path);
            // The new item goes just before the old one: with [A,B,C] and B replaced by X, this
            // gives [A,X,B,C]. The removal below then leaves [A,X,C]. A list that lacks the old
            // item gets no new item.
            InsertLayerAt(featureClasses, a, featureClass);
            InsertLayerAt(selectedFeatureClasses, a, featureClass);
            Remove(a);

            return featureClass;
        }

        /// <summary>
        /// Inserts an item at the index of another item found in the list.
        /// </summary>
        /// <param name="list">The list to insert the item into.</param>
        /// <param name="after">The element at whose index to insert.</param>
        /// <param name="item">The item to insert.</param>
        private static void InsertLayerAt(IList<IDataSource> list, IDataSource after, IDataSource item) {
            var index = list.IndexOf(after);
            if (index >= 0) {
                list.Insert(index, item);
            }
        }

        public event ValidationCompletedHandler? Validated;

        public void AddValidationRule(Func<Task<IMessageLog?>> f) {
            validationRules.Add(f);
        }

        /// <summary>
        /// Any exception from a rule or a handler is swallowed, and if a rule throws, Validated is
        /// not raised.
        /// </summary>
        public async Task Validate() {

            try {

                var result = await RunValidationRules();
                Validated?.Invoke(result);
            } catch {
                // ignore all
            }
        }

        private async Task<IMessageLog?> RunValidationRules() {

            // Copying first lets rules be added while earlier ones are awaited without disturbing
            // this loop.
            var rules = validationRules.ToArray();
            foreach (var f in rules) {

                // A null result counts as passing and moves on to the next rule.
                var r = await f();

                // if errors or warnings are returned, stop and return them
                if (r != null && (r.HasErrors || r.HasWarnings)) {
                    return r;
                }
            }

            return ValidationHelpers.CreateEmpty();
        }
    }
}
