/*
 * Turns formula text into a tree of closures once, at construction, and runs that tree on each
 * Eval. Tokenize splits the text into tokens that end in an End token. A recursive descent with
 * one method per precedence level, from ParseOr down to ParsePrimary, moves the shared cursor
 * m_position and wraps each operator around the closures of its operands. Function names are
 * looked up only when a call runs, so an unknown name fails at Eval, not at parse time; Errors
 * keeps growing across calls to Eval.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Jalbeno.Framework.ExpressionEvaluator
{
    /// <summary>
    /// A parsed formula, e.g. "1200 * 12 / 30", "if(3 > 2, 'a', 'b')", "round(10 / 3, 2)". Numbers are decimal with a
    /// point; strings in ' or "; operators by precedence: or/||, and/&amp;&amp;, = == != &lt;&gt; &lt; &lt;= &gt; &gt;=, + - (+ joins
    /// texts), * / %, unary - and not/!. Functions come from Context.Default. Parse and evaluation errors are
    /// collected in Errors; Eval then returns null.
    /// </summary>
    public class Expression
    {
        /// <summary>
        /// Root of the closure tree; it stays null when parsing failed, which makes Eval return
        /// null without running anything.
        /// </summary>
        private readonly Func<object> m_root;
        private readonly List<Token> m_tokens;
        private int m_position;

        public Expression(string text)
        {
            Text = text ?? string.Empty;
            try
            {
                m_tokens = Tokenize(Text);
                m_root = ParseOr();
                // Parsing stops at the first token no rule takes, so without this check trailing
                // input such as the second 2 in "1 2" would be dropped silently.
                if (Peek.Kind != TokenKind.End)
                    throw new FormatException($"Unexpected '{Peek.Text}' at {Peek.Position}.");
            }
            catch (FormatException e)
            {
                Errors.Add(e.Message);
            }
        }

        public string Text { get; }
        public IList<string> Errors { get; } = new List<string>();

        public object Eval()
        {
            if (m_root == null)
                return null;
            try
            {
                return m_root();
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is ArithmeticException || e is KeyNotFoundException)
            {
                // Runtime failures such as 1 / 0 (a DivideByZeroException, which is an
                // ArithmeticException) or a wrong argument count are added after any parse errors;
                // exceptions of other types reach the caller.
                Errors.Add(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Numeric view of any operand: null counts as 0 and true as 1. Texts are parsed with the
        /// invariant culture, so "1.5" works, "1,5" throws FormatException and "1e3" gives 1000.
        /// </summary>
        internal static decimal ToNumber(object value) => value switch
        {
            null => 0m,
            decimal d => d,
            bool b => b ? 1m : 0m,
            string s => decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture),
            _ => Convert.ToDecimal(value, CultureInfo.InvariantCulture),
        };

        /// <summary>
        /// Truth of an operand: the texts "true" and "False" parse as booleans and any other
        /// non-empty text is true, so the text "0" is true while the number 0 is false.
        /// </summary>
        private static bool ToBool(object value) => value switch
        {
            null => false,
            bool b => b,
            string s => bool.TryParse(s, out var b) ? b : s.Length > 0,
            _ => ToNumber(value) != 0m,
        };

        /// <summary>
        /// If either side is text, both are compared as ordinal strings, so 10 &lt; "9" holds
        /// because "1" sorts before "9". Otherwise both go through ToNumber, which makes null = 0
        /// true.
        /// </summary>
        private static int Compare(object a, object b) =>
            a is string || b is string
                ? string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.Ordinal)
                : ToNumber(a).CompareTo(ToNumber(b));

        private Func<object> ParseOr()
        {
            var left = ParseAnd();
            while (Accept("or", "||"))
            {
                // l copies the current left closure. The lambda captures variables, not values, so
                // capturing left itself would make the new closure call itself once left is
                // reassigned; every level below does the same.
                var l = left; var r = ParseAnd();
                // C# || skips r when l is already true, so the right side is not evaluated at all;
                // the result is a bool.
                left = () => ToBool(l()) || ToBool(r());
            }
            return left;
        }

        private Func<object> ParseAnd()
        {
            var left = ParseComparison();
            while (Accept("and", "&&"))
            {
                var l = left; var r = ParseComparison();
                left = () => ToBool(l()) && ToBool(r());
            }
            return left;
        }

        private Func<object> ParseComparison()
        {
            var left = ParseAdditive();
            while (Peek.Kind == TokenKind.Operator && new[] { "=", "==", "!=", "<>", "<", "<=", ">", ">=" }.Contains(Peek.Text))
            {
                string op = Next().Text;
                var l = left; var r = ParseAdditive();
                left = op switch
                {
                    "=" or "==" => () => Compare(l(), r()) == 0,
                    "!=" or "<>" => () => Compare(l(), r()) != 0,
                    "<" => () => Compare(l(), r()) < 0,
                    "<=" => () => Compare(l(), r()) <= 0,
                    ">" => () => Compare(l(), r()) > 0,
                    _ => (Func<object>)(() => Compare(l(), r()) >= 0),
                };
            }
            return left;
        }

        private Func<object> ParseAdditive()
        {
            var left = ParseMultiplicative();
            while (Peek.Kind == TokenKind.Operator && (Peek.Text == "+" || Peek.Text == "-"))
            {
                string op = Next().Text;
                var l = left; var r = ParseMultiplicative();
                // + joins texts when either operand is a string, so 'a' + 1 gives "a1", and adds
                // numbers otherwise. - always subtracts numbers, so 'a' - 1 fails at Eval.
                left = op == "+"
                    ? () => { var a = l(); var b = r(); return a is string || b is string ? Convert.ToString(a, CultureInfo.InvariantCulture) + Convert.ToString(b, CultureInfo.InvariantCulture) : (object)(ToNumber(a) + ToNumber(b)); }
                    : () => ToNumber(l()) - ToNumber(r());
            }
            return left;
        }

        private Func<object> ParseMultiplicative()
        {
            var left = ParseUnary();
            while (Peek.Kind == TokenKind.Operator && (Peek.Text == "*" || Peek.Text == "/" || Peek.Text == "%"))
            {
                string op = Next().Text;
                var l = left; var r = ParseUnary();
                left = op switch
                {
                    "*" => () => ToNumber(l()) * ToNumber(r()),
                    "/" => () => ToNumber(l()) / ToNumber(r()),
                    _ => (Func<object>)(() => ToNumber(l()) % ToNumber(r())),
                };
            }
            return left;
        }

        private Func<object> ParseUnary()
        {
            // Unary operators recurse into themselves, so --3 is 3 and not not 0 is false. They
            // bind tighter than *, so -2 * 3 is (-2) * 3.
            if (Accept("-"))
            {
                var operand = ParseUnary();
                return () => -ToNumber(operand());
            }
            if (Accept("+"))
                return ParseUnary();
            if (Accept("!", "not"))
            {
                var operand = ParseUnary();
                return () => !ToBool(operand());
            }
            return ParsePrimary();
        }

        private Func<object> ParsePrimary()
        {
            var token = Next();
            switch (token.Kind)
            {
                case TokenKind.Number:
                    // The number is parsed and boxed once, here at parse time. A text such as
                    // "1.2.3" is read as one Number token, fails here and becomes a parse error.
                    object number = decimal.Parse(token.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
                    return () => number;
                case TokenKind.String:
                    return () => token.Text;
                case TokenKind.Operator when token.Text == "(":
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                case TokenKind.Identifier:
                    string name = token.Text;
                    // true, false and null are the only names that work without parentheses. Any
                    // other identifier must be a call, so a bare name fails with "'(' expected".
                    if (name.Equals("true", StringComparison.OrdinalIgnoreCase)) return () => true;
                    if (name.Equals("false", StringComparison.OrdinalIgnoreCase)) return () => false;
                    if (name.Equals("null", StringComparison.OrdinalIgnoreCase)) return () => null;
                    Expect("(");
                    var arguments = new List<Func<object>>();
                    if (!Accept(")"))
                    {
                        do arguments.Add(ParseOr()); while (Accept(","));
                        Expect(")");
                    }
                    // if is handled here and not in Context. Its argument count is checked at
                    // parse time, and only the chosen branch runs, so if(1 > 0, 1, 1 / 0) gives 1
                    // without dividing by zero.
                    if (name.Equals("if", StringComparison.OrdinalIgnoreCase))
                    {
                        if (arguments.Count != 3)
                            throw new FormatException("if takes 3 arguments.");
                        return () => ToBool(arguments[0]()) ? arguments[1]() : arguments[2]();
                    }
                    // Other calls run every argument first, in order, and then let
                    // StaticFunction.Invoke check the count at Eval.
                    return () =>
                    {
                        if (!Context.Default.Functions.TryGetValue(name, out var function))
                            throw new KeyNotFoundException($"Unknown function '{name}'.");
                        return function.Invoke(arguments.Select(a => a()).ToArray());
                    };
                default:
                    throw new FormatException(token.Kind == TokenKind.End ? "Unexpected end of expression." : $"Unexpected '{token.Text}' at {token.Position}.");
            }
        }

        private enum TokenKind { Number, String, Identifier, Operator, End }

        private readonly record struct Token(TokenKind Kind, string Text, int Position);

        private Token Peek => m_tokens[m_position];

        private Token Next() => m_tokens[Math.Min(m_position++, m_tokens.Count - 1)];

        private bool Accept(params string[] texts)
        {
            // Only operator and identifier tokens match, and case is ignored, so AND and Or work
            // as keywords while a quoted 'or' stays a string.
            if ((Peek.Kind == TokenKind.Operator || Peek.Kind == TokenKind.Identifier) && texts.Any(t => string.Equals(t, Peek.Text, StringComparison.OrdinalIgnoreCase)))
            {
                m_position++;
                return true;
            }
            return false;
        }

        private void Expect(string text)
        {
            if (!Accept(text))
                throw new FormatException($"'{text}' expected at {Peek.Position}.");
        }

        private static List<Token> Tokenize(string text)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                int start = i;
                // A number starts with a digit, or with a point followed by a digit (".5"). It
                // takes only digits and points, so signs come from the unary rule and "1e3" splits
                // into 1 and an identifier.
                if (char.IsDigit(c) || (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1])))
                {
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    tokens.Add(new Token(TokenKind.Number, text.Substring(start, i - start), start));
                }
                else if (c == '\'' || c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= text.Length) throw new FormatException($"Unclosed text at {start}.");
                        // The opening quote written twice stands for itself, so 'it''s' reads as
                        // it's; the other quote character needs no doubling.
                        if (text[i] == c && i + 1 < text.Length && text[i + 1] == c) { sb.Append(c); i += 2; continue; }
                        if (text[i] == c) { i++; break; }
                        sb.Append(text[i++]);
                    }
                    tokens.Add(new Token(TokenKind.String, sb.ToString(), start));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    tokens.Add(new Token(TokenKind.Identifier, text.Substring(start, i - start), start));
                }
                else
                {
                    // Two-character operators are tried first, so "<=" is not read as "<" followed
                    // by "="; at the last character there is no pair to take.
                    string two = i + 1 < text.Length ? text.Substring(i, 2) : null;
                    if (two is "==" or "!=" or "<>" or "<=" or ">=" or "&&" or "||")
                    {
                        tokens.Add(new Token(TokenKind.Operator, two, start));
                        i += 2;
                    }
                    else if ("+-*/%()<>=!,".IndexOf(c) >= 0)
                    {
                        tokens.Add(new Token(TokenKind.Operator, c.ToString(), start));
                        i++;
                    }
                    else
                    {
                        throw new FormatException($"Unexpected '{c}' at {start}.");
                    }
                }
            }
            tokens.Add(new Token(TokenKind.End, string.Empty, text.Length));
            return tokens;
        }
    }
}
