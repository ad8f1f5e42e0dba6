/*
 * The optimized tree of an expression. Each node holds its value in res; GetCalc gives the action
 * that calculates the node's sub-expressions and then the node, or null when the value needs no
 * calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StmParser;

namespace ExprParser
{
    public interface IOptExpr
    {
        /// <summary>
        /// The distinct names of the variables read, leaving out those in the given lists (null:
        /// none).
        /// </summary>
        IEnumerable<string> GetVarNames(List<string> nvn, List<string> svn, List<string> ovn);
        /// <summary>
        /// Binds each variable to its slot in the numeric, string or object values.
        /// </summary>
        IOptExpr FixVarExprs(double[] n_vars, string[] s_vars, object[] o_vars, string[] n_vars_names, string[] s_vars_names, string[] o_vars_names);
        IOptExpr Optimize();
        Action GetCalc();
    }

    public interface IOptLiteralExpr : IOptExpr
    {
        object GetRes();
    }

    public interface IOptPlusExpr : IOptExpr { }

    public interface IOptMltExpr : IOptExpr { }

    public interface IOptPowExpr : IOptExpr { }

    public interface IOptFuncExpr : IOptExpr { }

    public abstract class OptExprBase : IOptExpr
    {
        /// <summary>
        /// The sub-expressions whose values the node combines.
        /// </summary>
        protected virtual IEnumerable<OptExprBase> Children => Enumerable.Empty<OptExprBase>();
        /// <summary>
        /// Replaces each sub-expression by f's result.
        /// </summary>
        protected virtual void MapChildren(Func<OptExprBase, OptExprBase> f) { }
        /// <summary>
        /// Sets res from the values of the sub-expressions.
        /// </summary>
        protected virtual void Compute() { }
        public abstract object GetRes();

        public virtual IEnumerable<string> GetVarNames(List<string> nvn, List<string> svn, List<string> ovn) =>
            Children.SelectMany(c => c.GetVarNames(nvn, svn, ovn)).Distinct();

        public virtual IOptExpr FixVarExprs(double[] n_vars, string[] s_vars, object[] o_vars, string[] n_vars_names, string[] s_vars_names, string[] o_vars_names)
        {
            MapChildren(c => c.FixVarExprs(n_vars, s_vars, o_vars, n_vars_names, s_vars_names, o_vars_names) as OptExprBase);
            return this;
        }

        /// <summary>
        /// A node whose sub-expressions are all literals becomes the literal of its value.
        /// </summary>
        public IOptExpr Optimize()
        {
            MapChildren(c => c.Optimize() as OptExprBase);
            if (!Children.Any() || !Children.All(c => c is IOptLiteralExpr)) return this;
            Compute();
            var res = GetRes();
            if (res is double d) return new OptNLiteralExpr(d);
            if (res is string s) return new OptSLiteralExpr(s);
            return new OptNullLiteralExpr();
        }

        /// <summary>
        /// Opens up the sub-expressions; sums and products also take in the terms of their nested
        /// sums and products.
        /// </summary>
        public virtual OptExprBase Openup()
        {
            MapChildren(c => c.Openup());
            return this;
        }

        public virtual Action GetCalc()
        {
            if (!Children.Any()) return null;
            var calcs = (Action)Delegate.Combine(Children.Select(c => c.GetCalc()).ToArray());
            return () =>
            {
                calcs?.Invoke();
                Compute();
            };
        }
    }

    /// <summary>
    /// A node whose value is a number.
    /// </summary>
    public abstract class OptNExprBase : OptExprBase
    {
        public double res;
        public override object GetRes() => res;
    }

    /// <summary>
    /// A node whose value is a string.
    /// </summary>
    public abstract class OptSExprBase : OptExprBase
    {
        public string res;
        public override object GetRes() => res;
    }

    /// <summary>
    /// A node whose value is a number, a string or null.
    /// </summary>
    public abstract class OptOExprBase : OptExprBase
    {
        public object res;
        public override object GetRes() => res;
    }

    public class OptNLiteralExpr : OptNExprBase, IOptLiteralExpr
    {
        public OptNLiteralExpr(double val) { res = val; }
    }

    public class OptSLiteralExpr : OptSExprBase, IOptLiteralExpr
    {
        public OptSLiteralExpr(string val) { res = val; }
    }

    public class OptNullLiteralExpr : OptOExprBase, IOptLiteralExpr { }

    /// <summary>
    /// A variable; FixVarExprs binds it to its slot, from which its calculation reads the value.
    /// </summary>
    public class UnOptVarExpr : OptOExprBase
    {
        public string name;
        Func<object> slot;
        public UnOptVarExpr(string name) { this.name = name; }

        public override IEnumerable<string> GetVarNames(List<string> nvn, List<string> svn, List<string> ovn)
        {
            if (!new[] { nvn, svn, ovn }.Any(l => l != null && l.Contains(name))) yield return name;
        }

        public override IOptExpr FixVarExprs(double[] n_vars, string[] s_vars, object[] o_vars, string[] n_vars_names, string[] s_vars_names, string[] o_vars_names)
        {
            var i = Array.IndexOf(n_vars_names, name);
            var j = Array.IndexOf(s_vars_names, name);
            var k = Array.IndexOf(o_vars_names, name);
            if (i >= 0) slot = () => n_vars[i];
            else if (j >= 0) slot = () => s_vars[j];
            else slot = () => o_vars[k];
            return this;
        }

        public override Action GetCalc() => () => res = slot();
    }

    /// <summary>
    /// A node that combines its Positive terms and its Negative terms.
    /// </summary>
    public abstract class OptOListExprBase : OptOExprBase
    {
        public List<OptExprBase> Positive = new List<OptExprBase>();
        public List<OptExprBase> Negative = new List<OptExprBase>();
        protected override IEnumerable<OptExprBase> Children => Positive.Concat(Negative);

        protected override void MapChildren(Func<OptExprBase, OptExprBase> f)
        {
            Positive = Positive.Select(f).ToList();
            Negative = Negative.Select(f).ToList();
        }

        /// <summary>
        /// Takes the terms of the sub-expressions of this node's own kind into this node: the
        /// terms of a Negative one change sides.
        /// </summary>
        public override OptExprBase Openup()
        {
            base.Openup();
            var pos = new List<OptExprBase>();
            var neg = new List<OptExprBase>();
            foreach (var c in Positive)
                if (c.GetType() == GetType()) { pos.AddRange(((OptOListExprBase)c).Positive); neg.AddRange(((OptOListExprBase)c).Negative); }
                else pos.Add(c);
            foreach (var c in Negative)
                if (c.GetType() == GetType()) { neg.AddRange(((OptOListExprBase)c).Positive); pos.AddRange(((OptOListExprBase)c).Negative); }
                else neg.Add(c);
            Positive = pos;
            Negative = neg;
            return this;
        }

        protected static double Num(OptExprBase e) => (double)e.GetRes();
    }

    /// <summary>
    /// Adds and subtracts numbers; when an added term is a string, the added terms are joined as
    /// text.
    /// </summary>
    public class OptOPlusExpr : OptOListExprBase, IOptPlusExpr
    {
        protected override void Compute()
        {
            var terms = Positive.Select(c => c.GetRes()).ToArray();
            if (terms.Any(t => t is string)) res = string.Concat(terms.Select(StmBase.ObjToStr));
            else res = terms.Sum(t => (double)t) - Negative.Sum(Num);
        }
    }

    public class OptOMltExpr : OptOListExprBase, IOptMltExpr
    {
        protected override void Compute() =>
            res = Positive.Aggregate(1.0, (r, c) => r * Num(c)) / Negative.Aggregate(1.0, (r, c) => r * Num(c));
    }

    /// <summary>
    /// Raises from the right: the terms a, b, c give a^(b^c).
    /// </summary>
    public class OptOPowExpr : OptOListExprBase, IOptPowExpr
    {
        /// <summary>
        /// A nested power is no term of its parent: only the sub-expressions open up.
        /// </summary>
        public override OptExprBase Openup()
        {
            MapChildren(c => c.Openup());
            return this;
        }

        protected override void Compute() =>
            res = Positive.Select(Num).Reverse().Aggregate((r, b) => Math.Pow(b, r));
    }
}
