namespace Jalbeno.Framework
{
    public static class BooleanExtensions
    {
        /// <summary>
        /// Same as the ! operator, written as a call at the end of a chain.
        /// </summary>
        public static bool Not(this bool value) => !value;
    }
}
