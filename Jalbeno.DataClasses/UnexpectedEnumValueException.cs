using System;

namespace Jalbeno.DataClasses
{
    /// <summary>Thrown where a switch meets an enum value it has no branch for.</summary>
    public class UnexpectedEnumValueException : Exception
    {
        public UnexpectedEnumValueException(string message) : base(message) { }

        public static UnexpectedEnumValueException Build(Enum value)
            => new UnexpectedEnumValueException(value == null ? "Unexpected enum value: null."
                : $"Unexpected value '{value}' of enum {value.GetType().FullName}.");
    }
}
