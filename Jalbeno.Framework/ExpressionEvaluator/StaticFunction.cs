/*
 * Wraps a delegate with an inclusive range for its argument count. Context registers the built-ins
 * with it, and Expression calls Invoke with arguments that are already evaluated.
 */
using System;

namespace Jalbeno.Framework.ExpressionEvaluator
{
    /// <summary>
    /// A function that expressions can call by name, taking between MinArguments and MaxArguments values.
    /// </summary>
    public class StaticFunction
    {
        public StaticFunction(string name, Func<object[], object> function, int minArguments, int maxArguments)
        {
            Name = name;
            Function = function;
            MinArguments = minArguments;
            MaxArguments = maxArguments;
        }

        public string Name { get; }
        public Func<object[], object> Function { get; }
        public int MinArguments { get; }
        public int MaxArguments { get; }

        public object Invoke(object[] arguments)
        {
            // pow(2) throws ArgumentException here, which Expression.Eval records in Errors.
            if (arguments.Length < MinArguments || arguments.Length > MaxArguments)
                throw new ArgumentException($"{Name} takes {MinArguments} to {MaxArguments} arguments, not {arguments.Length}.");
            return Function(arguments);
        }
    }
}
