namespace Jalbeno.Framework.Guard
{
    public static class ArgumentExtensions
    {
        /// <summary>The value as an argument under check: stream.Argument(nameof(stream)).NotNull().</summary>
        public static ArgumentGuard<T> Argument<T>(this T value, string name) => new ArgumentGuard<T>(value, name);
    }
}
