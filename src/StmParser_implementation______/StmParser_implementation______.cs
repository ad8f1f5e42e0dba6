/*
 * Helpers of the statement parser.
 */
using System.Collections.Generic;
using StmParser;

namespace StmParser_implementation______
{
    public delegate void FileLoadAction(StmBlock sb, string fname);

    public static class StmParser_implementation______
    {
        /// <summary>
        /// Splits text at the delimiter, except inside double-quoted strings and parentheses, into
        /// at most count parts (-1: no limit); empty parts are kept.
        /// </summary>
        public static string[] SmartSplit(string text, char delimiter, int count)
        {
            var res = new List<string>();
            var start = 0;
            var depth = 0;
            var quoted = false;
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] == '"') quoted = !quoted;
                else if (quoted) continue;
                else if (text[i] == '(') depth++;
                else if (text[i] == ')') depth--;
                else if (text[i] == delimiter && depth == 0 && res.Count + 1 != count)
                {
                    res.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            res.Add(text.Substring(start));
            return res.ToArray();
        }
    }
}
