/*
 * Filters a list by text. A predicate is built from the search text and modes, and each item's
 * value is read through its search path and converted to plain text. Matching items not found in
 * the excluded set are returned in list order. Text conversion unwraps text boxes, text blocks and
 * content or header controls recursively, and otherwise falls back to ToString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.View;


    public class FilteringBehavior : IFilteringBehavior
    {
        /// <inheritdoc/>
        public virtual IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode, EmptySearchTextMode emptySearchTextMode)
        {
            var predicate = CreateTextMatchFunc(searchText, textSearchMode, emptySearchTextMode);
            var control = new ItemSearchAdapter(items);
            IValueRetriever valueRetreiver = new BindingValueRetriever(textSearchPath, null);
            var allResults = control.FindItems(predicate, valueRetreiver);
            // The query is lazy, and escapedItems is searched once for each matching item whenever
            // the result is enumerated.
            return allResults.Where(x => !escapedItems.Contains(x.Item)).Select(x => x.Item);
        }

        private static Func<string, bool> CreatePartialMatchFunc(string text, TextSearchMode mode)
        {
            switch (mode)
            {
                case TextSearchMode.StartsWith:
                case TextSearchMode.StartsWithCaseSensitive:
                    {
                        // Only the case-sensitive variant uses Ordinal. For example, "ab" matches
                        // "ABc" under StartsWith but not under StartsWithCaseSensitive.
                        var stringComparison = mode == TextSearchMode.StartsWithCaseSensitive ?
                          StringComparison.Ordinal :
                          StringComparison.OrdinalIgnoreCase;
                        return itemText => itemText.StartsWith(text, stringComparison);
                    }
                case TextSearchMode.Contains:
                    {
                        return itemText => itemText.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1;
                    }
                case TextSearchMode.ContainsCaseSensitive:
                    {
                        return itemText => itemText.Contains(text);
                    }
            }

            return null;
        }

        private static Predicate<object> CreateTextMatchFunc(string text, TextSearchMode textSearchMode, EmptySearchTextMode emptySearchTextMode)
        {
            // With null or empty text no matching is done: every item is kept under ShowAll and
            // none under any other mode.
            if (string.IsNullOrEmpty(text)) return _ => emptySearchTextMode == EmptySearchTextMode.ShowAll;
            var matches = CreatePartialMatchFunc(text, textSearchMode);
            return value => matches(ConvertToPlainText(value));
        }

        internal static string ConvertToPlainText(object obj)
        {
            if (obj is null) return string.Empty;

            // If GetPlainText yields null, the element's ToString is used instead.
            if ((obj is FrameworkElement fe) && GetPlainText(fe) is { } s)
            {
                return s;
            }

            return obj.ToString();
        }

        internal static string GetPlainText(FrameworkElement element)
        {
            if (element is TextBox tb) return tb.Text;
            if (element is TextBlock tbl) return tbl.Text;
            // HeaderedContentControl derives from ContentControl, so it is tested first and its
            // Header, not its Content, supplies the text.
            if (element is HeaderedContentControl hcc) return ConvertToPlainText(hcc.Header);
            if (element is HeaderedItemsControl hic) return ConvertToPlainText(hic.Header);
            // Content is converted recursively. For example, a Button whose content is a TextBlock
            // yields that TextBlock's Text.
            if (element is ContentControl ic) return ConvertToPlainText(ic.Content);

            return element.ToString();
        }
    }
