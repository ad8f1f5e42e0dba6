/*
 * The parse tree of an expression, as ExprParser.Parse builds it from text.
 */
using System.Collections.Generic;

namespace ExprParser
{
    public abstract class Expr
    {
        public static Expr FromString(string s) => ExprParser.Parse(s);
    }

    public class NLiteralExpr : Expr
    {
        public double val;
        public NLiteralExpr(double val) { this.val = val; }
    }

    public class SLiteralExpr : Expr
    {
        public string val;
        public SLiteralExpr(string val) { this.val = val; }
    }

    /// <summary>
    /// The terms of a sum, product or power; Negative holds the subtracted terms or the divisors.
    /// </summary>
    public abstract class ListExpr : Expr
    {
        public List<Expr> Positive = new List<Expr>();
        public List<Expr> Negative = new List<Expr>();
    }

    public class PlusExpr : ListExpr { }

    public class MltExpr : ListExpr { }

    public class PowExpr : ListExpr { }

    public class FuncExpr : Expr
    {
        public string name;
        public Expr[] par;
        public FuncExpr(string name, Expr[] par) { this.name = name; this.par = par; }
    }

    public class VarExpr : Expr
    {
        public string name;
        public VarExpr(string name) { this.name = name; }
    }
}
