/*
 * Provides helpers for the data source manager view models: a walk over a TOC element and all its
 * descendants through group elements, and ways to join several predicates into one.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    public static class DSMUtils
    {
        /// <summary>
        /// Lazy depth-first order: the element itself comes first, then each child's whole subtree
        /// in collection order, so a group holding A (which holds C) and B yields group, A, C, B.
        /// </summary>
        public static IEnumerable<DSMTocElementVM> FlattenChildren(this DSMTocElementVM tocElementVM)
        {
            yield return tocElementVM;
            if (tocElementVM is DSMGroupElementVM dSMGroupElementVM)
            {
                foreach (var child in dSMGroupElementVM.ChildrenCollection)
                {
                    foreach (var subChild in child.FlattenChildren())
                    {
                        yield return subChild;
                    }
                }
            }
        }

        public static Predicate<T> And<T>(params Predicate<T>[] predicates)
        {
            return new Predicate<T>((a) =>
            {
                // Stops at the first predicate that fails, so later ones are not called; an empty
                // list yields true.
                for (var i = 0; i < predicates.Length; i++)
                {
                    if (!predicates[i](a))
                    {
                        return false;
                    }
                }
                return true;
            });
        }

        public static Predicate<T> Or<T>(params Predicate<T>[] predicates)
        {
            return new Predicate<T>((a) =>
            {
                // Stops at the first match; an empty list yields false.
                for (var i = 0; i < predicates.Length; i++)
                {
                    if (predicates[i](a))
                    {
                        return true;
                    }
                }
                return false;
            });
        }
    }
}
