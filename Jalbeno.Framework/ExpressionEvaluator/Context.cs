/*
 * Holds the case-insensitive table of named functions that Expression looks up when a call runs.
 * Expression reads only the shared Default instance, so a function must be added to
 * Context.Default.Functions before expressions can call it. The constructor fills the table
 * through Reset, which clears it and registers the built-ins again, so anything added later lasts
 * only until the next Reset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jalbeno.Framework.ExpressionEvaluator
{
    /// <summary>
    /// The functions expressions can call: the built-in ones (if, min, max, abs, round, floor, ceiling, sqrt, pow)
    /// and those added to Functions. Reset removes the added ones.
    /// </summary>
    public class Context
    {
        public static Context Default { get; } = new Context();

        public Context()
        {
            Reset();
        }

        public IDictionary<string, StaticFunction> Functions { get; } = new Dictionary<string, StaticFunction>(StringComparer.OrdinalIgnoreCase);

        public void Reset()
        {
            Functions.Clear();
            Add("min", a => a.Select(Expression.ToNumber).Min(), 1, int.MaxValue);
            Add("max", a => a.Select(Expression.ToNumber).Max(), 1, int.MaxValue);
            Add("abs", a => Math.Abs(Expression.ToNumber(a[0])), 1, 1);
            // The second argument, truncated to int, gives the number of decimals, and midpoints
            // round away from zero: round(2.5) is 3 and round(10 / 3, 2) is 3.33.
            Add("round", a => Math.Round(Expression.ToNumber(a[0]), a.Length > 1 ? (int)Expression.ToNumber(a[1]) : 0, MidpointRounding.AwayFromZero), 1, 2);
            Add("floor", a => Math.Floor(Expression.ToNumber(a[0])), 1, 1);
            Add("ceiling", a => Math.Ceiling(Expression.ToNumber(a[0])), 1, 1);
            Add("sqrt", a => (decimal)Math.Sqrt((double)Expression.ToNumber(a[0])), 1, 1);
            Add("pow", a => (decimal)Math.Pow((double)Expression.ToNumber(a[0]), (double)Expression.ToNumber(a[1])), 2, 2);
            Add("str", a => Convert.ToString(a[0], CultureInfo.InvariantCulture), 1, 1);
        }

        private void Add(string name, Func<object[], object> function, int min, int max) => Functions[name] = new StaticFunction(name, function, min, max);
    }
}
