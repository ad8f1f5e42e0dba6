/*
 * Stand-in for the PascalABC.NET runtime class
 * PABCSystem_implementation______.PABCSystem_implementation______, the helpers behind the
 * language's extension methods. It holds only the members the project calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PABCSystem_implementation______
{
    public static class PABCSystem_implementation______
    {
        public static TResult[] ConvertAll<T, TResult>(T[] array, Func<T, TResult> f) => array.Select(f).ToArray();
        public static IEnumerable<T> Sorted<T>(IEnumerable<T> seq) => seq.OrderBy(a => a).ToArray();
        public static string JoinIntoString<T>(IEnumerable<T> seq, string delimiter) => string.Join(delimiter, seq);

        /// <summary>
        /// s with every occurrence of each of the strings removed.
        /// </summary>
        public static string Remove(string s, string[] strings)
        {
            foreach (var str in strings)
                s = s.Replace(str, "");
            return s;
        }
    }
}
