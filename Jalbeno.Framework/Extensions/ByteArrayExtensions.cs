namespace Jalbeno.Framework.Extensions
{
    public static class ByteArrayExtensions
    {
        /// <summary>The bytes as upper-case hexadecimal digits, two per byte.</summary>
        public static string ToHexString(this byte[] bytes) => System.Convert.ToHexString(bytes);
    }
}
