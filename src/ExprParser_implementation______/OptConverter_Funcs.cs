/*
 * Registers the built-in script functions by the lower-case names that GetOptFuncExpr looks up.
 */
using System;
using System.Collections.Generic;

namespace ExprParser_implementation______
{
    public static partial class OptConverter
    {
        /// <summary>
        /// Runs before FuncTypes is first used, so lookups always see the full table.
        /// </summary>
        static OptConverter()
        {
            FuncTypes = new Dictionary<string, Func<ExprParser.OptExprBase[], ExprParser.IOptFuncExpr>>();
            FuncTypes.Add("length", a => new OptFunc_Length(a));
            FuncTypes.Add("num", a => new OptFunc_Num(a));
            FuncTypes.Add("ord", a => new OptFunc_Ord(a));
            FuncTypes.Add("deflynum", a => new OptFunc_DeflyNum(a));
            FuncTypes.Add("str", a => new OptFunc_Str(a));
        }
    }
}
