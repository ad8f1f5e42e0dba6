/*
 * Parses the text of an expression into its parse tree: "^" binds tighter than "*" and "/", which
 * bind tighter than "+" and "-"; a^b^c is a^(b^c).
 */
using System.Collections.Generic;
using System.Globalization;

namespace ExprParser
{
    public static class ExprParser
    {
        delegate Expr PartParser(string s, ref int p);

        /// <summary>
        /// Any text that isn't a whole expression throws ExprSyntaxException.
        /// </summary>
        public static Expr Parse(string s)
        {
            var p = 0;
            var res = ParseSum(s, ref p);
            Peek(s, ref p);
            if (p != s.Length) throw new ExprSyntaxException(s);
            return res;
        }

        /// <summary>
        /// Skips spaces and gives the next character, or '\0' at the end of the text.
        /// </summary>
        static char Peek(string s, ref int p)
        {
            while (p < s.Length && s[p] == ' ') p++;
            return p < s.Length ? s[p] : '\0';
        }

        static void Expect(string s, ref int p, char c)
        {
            if (Peek(s, ref p) != c) throw new ExprSyntaxException(s);
            p++;
        }

        /// <summary>
        /// Parts joined by plus, whose terms go to Positive, and minus, whose terms go to Negative;
        /// a single part is returned as it is.
        /// </summary>
        static Expr ParseList<T>(string s, ref int p, char plus, char minus, PartParser part) where T : ListExpr, new()
        {
            var first = part(s, ref p);
            var c = Peek(s, ref p);
            if (c != plus && c != minus) return first;
            var res = new T();
            res.Positive.Add(first);
            for (; c == plus || c == minus; c = Peek(s, ref p))
            {
                p++;
                (c == plus ? res.Positive : res.Negative).Add(part(s, ref p));
            }
            return res;
        }

        static Expr ParseSum(string s, ref int p) => ParseList<PlusExpr>(s, ref p, '+', '-', ParseProduct);

        static Expr ParseProduct(string s, ref int p) => ParseList<MltExpr>(s, ref p, '*', '/', ParseUnary);

        static Expr ParseUnary(string s, ref int p)
        {
            if (Peek(s, ref p) != '-') return ParsePower(s, ref p);
            p++;
            var res = new PlusExpr();
            res.Negative.Add(ParseUnary(s, ref p));
            return res;
        }

        static Expr ParsePower(string s, ref int p)
        {
            var a = ParseAtom(s, ref p);
            if (Peek(s, ref p) != '^') return a;
            p++;
            var res = new PowExpr();
            res.Positive.Add(a);
            res.Positive.Add(ParseUnary(s, ref p));
            return res;
        }

        static Expr ParseAtom(string s, ref int p)
        {
            var c = Peek(s, ref p);
            var start = p;
            if (c == '(')
            {
                p++;
                var res = ParseSum(s, ref p);
                Expect(s, ref p, ')');
                return res;
            }
            if (c == '"')
            {
                p = s.IndexOf('"', start + 1) + 1;
                if (p == 0) throw new ExprSyntaxException(s);
                return new SLiteralExpr(s.Substring(start + 1, p - start - 2));
            }
            if (char.IsDigit(c))
            {
                while (p < s.Length && (char.IsDigit(s[p]) || s[p] == '.')) p++;
                if (!double.TryParse(s.Substring(start, p - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var val))
                    throw new ExprSyntaxException(s);
                return new NLiteralExpr(val);
            }
            if (!char.IsLetter(c) && c != '_') throw new ExprSyntaxException(s);
            while (p < s.Length && (char.IsLetterOrDigit(s[p]) || s[p] == '_')) p++;
            var name = s.Substring(start, p - start);
            if (Peek(s, ref p) != '(') return new VarExpr(name);
            p++;
            var par = new List<Expr>();
            if (Peek(s, ref p) != ')')
                for (par.Add(ParseSum(s, ref p)); Peek(s, ref p) == ','; par.Add(ParseSum(s, ref p)))
                    p++;
            Expect(s, ref p, ')');
            return new FuncExpr(name, par.ToArray());
        }
    }
}
