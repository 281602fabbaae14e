using System;
using System.Security.Cryptography;

namespace Jalbeno.Core.Security
{
	/// <summary>
	/// Salted password hashing with PBKDF2-SHA1.
	/// </summary>
	public static class PasswordHash
	{
		public const int SALT_BYTES = 24;
		public const int HASH_BYTES = 24;
		// The count is stored with each hash, so raising it leaves stored hashes valid; SHA1 stays
		// because the stored form does not name the algorithm.
		public const int PBKDF2_ITERATIONS = 1300000;

		public const int ITERATION_INDEX = 0;
		public const int SALT_INDEX = 1;
		public const int PBKDF2_INDEX = 2;
		public const char DELIMITER = ':';

		/// <summary>
		/// Creates a salted PBKDF2 hash of the password.
		/// </summary>
		/// <param name="password">The password to hash.</param>
		/// <returns>The hash of the password.</returns>
		public static string CreateHash(string password)
		{
			// Generate a random salt
			RNGCryptoServiceProvider csprng = new RNGCryptoServiceProvider();
			byte[] salt = new byte[SALT_BYTES];
			csprng.GetBytes(salt);

			// Hash the password and encode the parameters
			byte[] hash = PBKDF2(password, salt, PBKDF2_ITERATIONS, HASH_BYTES);
			// Stored as "iterations:salt:hash" with Base64 parts, so later changes to the
			// constants do not break validation of stored hashes.
			return PBKDF2_ITERATIONS.ToString() + DELIMITER +
				Convert.ToBase64String(salt) + DELIMITER +
				Convert.ToBase64String(hash);
		}

		/// <summary>
		/// Validates a password given a hash of the correct one.
		/// </summary>
		/// <param name="password">The password to check.</param>
		/// <param name="goodHash">A hash of the correct password.</param>
		/// <returns>True if the password is correct. False otherwise.</returns>
		public static bool ValidatePassword(string password, string goodHash)
		{
			// The parts are expected in ITERATION_INDEX, SALT_INDEX and PBKDF2_INDEX order. Fewer
			// than three parts throws IndexOutOfRangeException, and a bad number or bad Base64
			// throws FormatException.
			char[] delimiter = { ':' };
			string[] split = goodHash.Split(delimiter);
			int iterations = int.Parse(split[ITERATION_INDEX]);
			byte[] salt = Convert.FromBase64String(split[SALT_INDEX]);
			byte[] hash = Convert.FromBase64String(split[PBKDF2_INDEX]);

			// The output length comes from the stored hash, so hashes created with another
			// HASH_BYTES still validate.
			byte[] testHash = PBKDF2(password, salt, iterations, hash.Length);
			return SlowEquals(hash, testHash);
		}

		/// <summary>
		/// Compares two byte arrays in length-constant time. This comparison
		/// method is used so that password hashes cannot be extracted from
		/// on-line systems using a timing attack and then attacked off-line.
		/// </summary>
		/// <param name="a">The first byte array.</param>
		/// <param name="b">The second byte array.</param>
		/// <returns>True if both byte arrays are equal. False otherwise.</returns>
		private static bool SlowEquals(byte[] a, byte[] b)
		{
			// A length mismatch makes diff nonzero, yet the loop still runs over the shorter
			// array, so the running time does not depend on where the first differing byte is.
			uint diff = (uint)a.Length ^ (uint)b.Length;
			for (int i = 0; i < a.Length && i < b.Length; i++)
				diff |= (uint)(a[i] ^ b[i]);
			return diff == 0;
		}

		/// <summary>
		/// Computes the PBKDF2-SHA1 hash of a password.
		/// </summary>
		/// <param name="password">The password to hash.</param>
		/// <param name="salt">The salt.</param>
		/// <param name="iterations">The PBKDF2 iteration count.</param>
		/// <param name="outputBytes">The length of the hash to generate, in bytes.</param>
		/// <returns>A hash of the password.</returns>
		private static byte[] PBKDF2(string password, byte[] salt, int iterations, int outputBytes)
		{
			// This constructor uses SHA1; the iteration count must be set before GetBytes.
			Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt);
			pbkdf2.IterationCount = iterations;
			return pbkdf2.GetBytes(outputBytes);
		}
	}
}
