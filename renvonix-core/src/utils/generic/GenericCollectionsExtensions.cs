/*
 * Extension helpers for searching WinForms TreeNodeCollections and for LINQ de-duplication. any,
 * find and findRecursively stop at the first node that passes the test. The distinct overloads
 * keep either the first item for each selected key, or the items that differ under caller-supplied
 * equality and hash delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace com.renvonix.utils.generic
{
    public static class GenericCollectionsExtensions
    {
        public static bool any(this TreeNodeCollection source, Func<TreeNode, bool> predicate)
        {
            foreach (TreeNode node in source)
            {
                if (predicate(node))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// GroupBy keeps groups in first-seen order and First takes the earliest member of each.
        /// Selecting the first character of ["ab","ac","b"] yields ["ab","b"]. Evaluation is
        /// deferred until enumeration.
        /// </summary>
        public static IEnumerable<TSource> distinct<TSource, TProp>(
            this IEnumerable<TSource> source, Func<TSource, TProp> propertySelector)
        {
            return source.GroupBy(propertySelector).Select(group => group.First());
        }

        /// <summary>
        /// The two delegates must agree: items that equals calls equal must get the same hash, or
        /// Distinct will miss those duplicates.
        /// </summary>
        public static IEnumerable<TSource> distinct<TSource>(this IEnumerable<TSource> source,
                                            Func<TSource, TSource, bool> equals, Func<TSource, int> getHashCode)
        {
            return source.Distinct(new EqualityComparer<TSource>(equals, getHashCode));
        }

        /// <summary>
        /// Searches only the direct children, without descending.
        /// </summary>
        public static TreeNode find(this TreeNodeCollection source, Predicate<TreeNode> match)
        {
            foreach (TreeNode node in source)
            {
                if (match(node))
                {
                    return node;
                }
            }

            return null;

        }

        /// <summary>
        /// Depth-first and pre-order: each node is tested before its descendants, and those before
        /// later siblings. For nodes A (with child A1) and B, the order is A, A1, B.
        /// </summary>
        public static TreeNode findRecursively(this TreeNodeCollection source, Predicate<TreeNode> match)
        {
            foreach (TreeNode node in source)
            {
                if (match(node))
                {
                    return node;
                }

                var childNode = findRecursively(node.Nodes, match);

                if (childNode != null)
                {
                    return childNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Adapts the two delegates to IEqualityComparer so they can be passed to
        /// Enumerable.Distinct.
        /// </summary>
        private class EqualityComparer<TSource> : IEqualityComparer<TSource>
        {
            private Func<TSource, TSource, bool> equals;
            private Func<TSource, int> getHashCode;

            protected internal EqualityComparer(Func<TSource, TSource, bool> equals, Func<TSource, int> getHashCode)
            {
                this.equals = equals;
                this.getHashCode = getHashCode;
            }

            public bool Equals(TSource x, TSource y)
            {
                return equals(x, y);
            }

            public int GetHashCode(TSource obj)
            {
                return getHashCode(obj);
            }
        }
    }
}
