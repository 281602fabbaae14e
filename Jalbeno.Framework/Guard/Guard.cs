namespace Jalbeno.Framework.Guard
{
    /// <summary>
    /// Argument checks: Guard.Argument(value, nameof(value)).NotNull().
    /// </summary>
    public static class Guard
    {
        public static ArgumentGuard<T> Argument<T>(T value, string name) => new ArgumentGuard<T>(value, name);
    }
}
