/*
 * Pairs an argument with its name, so that each check throws an exception naming the argument or
 * hands back the value for use in one expression.
 */
using System;

namespace Jalbeno.Framework.Guard
{
    /// <summary>
    /// An argument under check; each check returns the value or throws.
    /// </summary>
    public readonly struct ArgumentGuard<T>
    {
        public ArgumentGuard(T value, string name)
        {
            Value = value;
            Name = name;
        }

        public T Value { get; }
        public string Name { get; }

        public T NotNull() => Value == null ? throw new ArgumentNullException(Name) : Value;

        public T NotNullOrEmpty()
        {
            if (Value == null)
                throw new ArgumentNullException(Name);
            // Only a string is checked for being empty; any other non-null value passes.
            if (Value is string text && text.Length == 0)
                throw new ArgumentException("Value must not be empty.", Name);
            return Value;
        }
    }
}
