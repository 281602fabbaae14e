using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>Checks of conditions the code relies on; a failed check is a programming error.</summary>
    public static class Assumes
    {
        /// <exception cref="InvalidOperationException">The value is null.</exception>
        public static void NotNull<T>(T value) where T : class
        {
            if (value == null) throw new InvalidOperationException($"An unexpected null value of type {typeof(T).Name} was found.");
        }
    }
}
