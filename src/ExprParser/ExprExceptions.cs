/*
 * Errors raised while an expression is parsed, converted or calculated.
 */
using System;

namespace ExprParser
{
    public class ExprSyntaxException : Exception
    {
        public ExprSyntaxException(string text) : base($"\"{text}\" is not an expression") { }
    }

    public class UnexpectedNegativePow : Exception
    {
        public UnexpectedNegativePow(Expr e) : base("a power has negative terms") { }
    }

    public class UnknownFunctionNameException : Exception
    {
        public UnknownFunctionNameException(Expr e, string name) : base($"unknown function \"{name}\"") { }
    }

    public class UnexpectedExprTypeException : Exception
    {
        public UnexpectedExprTypeException(Expr e, Type t) : base($"unexpected expression type {t}") { }
    }

    public class CannotConvertToIntException : Exception
    {
        public CannotConvertToIntException(object sender, object value) : base($"{value} can't be converted to an integer") { }
    }
}
