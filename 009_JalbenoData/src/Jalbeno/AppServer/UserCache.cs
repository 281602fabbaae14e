/*
 * Caches values per user in a shared IMemoryCache by pairing each key with the user id, so equal
 * keys of different users never collide; every method builds that pair first.
 */
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace Jalbeno.AppServer
{
	public class UserCache
	{
		public UserCache(int userId, IMemoryCache memoryCache, ILoggerFactory logger)
		{
			this.memoryCache = memoryCache;
			this.logger = logger;
			this.UserId = userId;
		}

		private IMemoryCache memoryCache;
		private ILoggerFactory logger;

		public int UserId { get; init; }

		/// <summary>
		/// Shared by all instances: entries expire after 10 idle minutes, or 8 hours after adding
		/// even if read every 5 minutes.
		/// </summary>
		static TimeSpan SlidingExpiration = new TimeSpan(0, 10, 0);
		static int ExpirationHours = 8;

		/// <summary>
		/// Tuple compares its parts by value, so keys need value equality, such as strings or ints,
		/// to be found again.
		/// </summary>
		private Tuple<int, object> GetKey(object key)
		{
			return Tuple.Create(this.UserId, key);
		}

		public async Task<T> GetOrSetEntry<T>(object key, Func<T> getDefault)
		{

			var scopedKey = GetKey(key);

			// A value of another type counts as a miss; then getDefault runs, and a non-null
			// result is cached and returned.
			if (memoryCache.TryGetValue(scopedKey, out var dataObject) &&
				dataObject is T scopedData)
			{
				if (scopedData == null && getDefault != null)
				{
					throw new Exception("Cant't create 'T'");
				}

				return scopedData;
			}
			logger.CreateLogger<UserCache>().LogDebug("'{key}' not in cache", scopedKey);

			if (getDefault != null)
			{
				var newItem = getDefault();

				if (newItem != null)
				{
					AddEntry(key, newItem);
				}

				return newItem;
			}
			return default;
		}

		public bool TryGetValue<T>(object key, out T? dataObject)
		{
			var scopedKey = GetKey(key);
			if (memoryCache.TryGetValue(scopedKey, out var _dataObject) &&
				_dataObject is T scopedData)
			{
				dataObject = scopedData;
				return true;
			}
			dataObject = default;
			return false;

		}

		public void AddEntry<T>(object key, T dataObject)
		{
			var scopedKey = GetKey(key);
			logger.CreateLogger<UserCache>().LogDebug("'{key}' not in cache", scopedKey);
			// The entry is committed to the cache when it is disposed at the end of this block.
			using (var entry = memoryCache.CreateEntry(scopedKey))
			{
				entry.Value = dataObject;
				entry.SlidingExpiration = SlidingExpiration;
				entry.AbsoluteExpiration = DateTime.UtcNow.AddHours(ExpirationHours);
			}
		}

		public void Remove(object key)
		{
			var scopedKey = GetKey(key);
			memoryCache.Remove(scopedKey);
		}
	}


}
