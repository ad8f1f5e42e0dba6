/*
 * Stand-in for the PascalABC.NET runtime class PABCSystem.PABCSystem, which the converted code
 * imports with "using static". It holds only the members the project calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PABCSystem
{
    public static class PABCSystem
    {
        static readonly System.Random random = new System.Random();

        public static void Writeln(object x) => Console.WriteLine(x);
        public static void Write(object x) => Console.Write(x);
        public static string Readln() => Console.ReadLine();
        public static void Halt() => Environment.Exit(0);
        public static void Sleep(int ms) => System.Threading.Thread.Sleep(ms);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static int Ceil(double x) => (int)Math.Ceiling(x);

        /// <summary>
        /// A real number in [0, 1).
        /// </summary>
        public static double Random()
        {
            lock (random) return random.NextDouble();
        }

        /// <summary>
        /// The character of a byte code in the ANSI code page.
        /// </summary>
        public static char ChrAnsi(byte code) => System.Text.Encoding.Default.GetChars(new[] { code })[0];

        /// <summary>
        /// f(0) ... f(count-1), computed each time the sequence is enumerated.
        /// </summary>
        public static IEnumerable<T> SeqGen<T>(int count, Func<int, T> f) => Enumerable.Range(0, count).Select(f);
        public static List<T> Lst<T>(params T[] items) => new List<T>(items);
        public static T[] ArrFill<T>(int count, T value) => Enumerable.Repeat(value, count).ToArray();
    }
}
