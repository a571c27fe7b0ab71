using System;

namespace Cyletix.Extensions
    {
    public static class ArrayExtensions
        {
        /// <summary>
        /// Applies func to each item, in order, into a new array.
        /// </summary>
        public static TResult[] Map<T, TResult>(this T[] array, Func<T, TResult> func)
            {
            return Array.ConvertAll(array, item => func(item));
            }
        }
    }
