/*
 * Checks the expression parser in two ways: through whole scripts run by ScriptRunner, and
 * directly through Expr.FromString and OptExprWrapper. The tests cover values of assignments and
 * built-in functions, operator binding and grouping, variable lookup inside sums, and the
 * exceptions raised for text that is no expression.
 */
using ExprParser;
using Xunit;

namespace SAC.Tests
{
    public class ExprTests
    {
        [Fact]
        public void AssignmentsAndFunctionsGiveTheirValues()
        {
            var output = ScriptRunner.Run("main.sac",
                "a=2*(3+4)^2/7-1\ns=\"n=\"+a\nl=length(s)\nc=ord(\"A\")\nk=num(\"2.5\")+1\nd=deflynum(\"x\")\nt=str(0.5)+\"!\"\n" +
                "output a\noutput s\noutput l\noutput c\noutput k\noutput d\noutput t\n");
            // 2*(3+4)^2/7-1 is 2*49/7-1 = 13. s is "n=13", four characters long. ord("A") is 65
            // and num("2.5")+1 is 3.5. deflynum("x") gives 0 where num throws.
            Assert.Equal(new[] { "13", "n=13", "4", "65", "3.5", "0", "0.5!" }, output);
        }

        [Fact]
        public void UnknownFunctionStopsTheLoad()
        {
            Assert.Throws<UnknownFunctionNameException>(() => ScriptRunner.Run("main.sac", "x=foo(1)\n"));
        }

        /// <summary>
        /// 2^3^2 = 2^9 = 512 shows that ^ groups from the right, and -2^2+1 = -3 shows that ^ binds
        /// tighter than the leading minus.
        /// </summary>
        [Theory]
        [InlineData("2^3^2", 512.0)]
        [InlineData("10-(4-1)", 7.0)]
        [InlineData("12/(3*2)", 2.0)]
        [InlineData("-2^2+1", -3.0)]
        [InlineData("deflynum(\"1.5\")", 1.0)]
        public void OperatorsBindAndGroup(string text, double value)
        {
            // The lists and value tables are empty, so only expressions without variables can be
            // checked this way.
            var e = OptExprWrapper.FromExpr(Expr.FromString(text), new System.Collections.Generic.List<string>(), new System.Collections.Generic.List<string>(), null);
            Assert.Equal(value, e.Calc(new System.Collections.Generic.Dictionary<string, double>(), new System.Collections.Generic.Dictionary<string, string>()));
        }

        [Fact]
        public void VariablesNestedInSumsAreRead()
        {
            // y = 1+(1+4) = 6, and u = "a"+"b" shows that string variables are read the same way.
            Assert.Equal(new[] { "6", "ab" }, ScriptRunner.Run("main.sac", "x=1\ny=x+(x+4)\ns=\"a\"\nu=s+\"b\"\noutput y\noutput u\n"));
        }

        [Theory]
        [InlineData("1+")]
        [InlineData("(1")]
        [InlineData("\"abc")]
        [InlineData("1 2")]
        public void TextThatIsNoExpressionThrows(string text)
        {
            // The texts are a dangling operator, an unclosed parenthesis, an unclosed quote and
            // two operands with nothing between them. The message must quote the text.
            var e = Assert.Throws<ExprSyntaxException>(() => Expr.FromString(text));
            Assert.Contains(text, e.Message);
        }

        [Fact]
        public void NumOfTextWithoutANumberThrows()
        {
            Assert.Throws<System.FormatException>(() => ScriptRunner.Run("main.sac", "k=num(\"x\")\n"));
        }
    }
}
