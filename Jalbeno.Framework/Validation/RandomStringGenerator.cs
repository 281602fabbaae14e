using System.Security.Cryptography;

namespace Jalbeno.Framework.Validation
{
    public static class RandomStringGenerator
    {
        private const string Alphanumeric = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>A random string of letters and digits from a cryptographic source.</summary>
        public static string GetRandomAlphanumericString(int length) => RandomNumberGenerator.GetString(Alphanumeric, length);
    }
}
