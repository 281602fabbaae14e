using System.Collections.Concurrent;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Jalbeno.Core.Settings;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.DataClasses.Global;
using LazyCache;

namespace Jalbeno.Services;

/// <summary>
/// Reads and writes settings stored in the database, with a shared app cache in front; user entries
/// use the global key plus "-User-" and the user id.
/// </summary>
public class SettingService : ISettingsService
{
	/// <summary>
	/// Shared by all instances because the attribute lookup for a type never changes.
	/// </summary>
	private static readonly ConcurrentDictionary<string, SettingsInfo> m_settingsInfoCache = new ();
	
	private IAppCache _cache;
	private JalbenoContext _ctx;
	private int? _userId;
	
	public SettingService(JalbenoContext ctx, IAppCache cache, int? userId)
	{
		_cache = cache;
		_ctx = ctx;
		_userId = userId;
	}

	private string GetKey(SettingsInfo si)
	{
		return GetKey(si.Section, si.Key);
	}

	private string GetKey(string section, string key)
	{
		// For example, section "Web" and key "AllowPublicAccess" give
		// "Setting-Web-AllowPublicAccess".
		return "Setting-" + section + "-" + key;
	}

	private string GetUserKey(SettingsInfo si)
	{
		return GetUserKey(si.Section, si.Key);
	}

	private string GetUserKey(string section, string key)
	{
		// User keys need a user id, so every user read or write throws when there is no user.
		if (!_userId.HasValue)
		{
			throw new ApplicationException("UserSettings require a logged in user");
		}
		return GetKey(section, key) + "-User-" + _userId.Value.ToString();
	}

	public T GetUserSetting<T>(bool noFallback = false)
	{
		var si = GetSettingsInfo(typeof(T));
		return GetUserSetting<T>(si, noFallback);
	}

	public T GetUserSetting<T>(T defaultValue)
	{
		var si = GetSettingsInfo(typeof(T));
		return GetUserSetting<T>(si, defaultValue, false);
	}

	/// <summary>
	/// Gets the user setting.
	/// </summary>
	/// <returns>The user setting if it exists or a new instance if it doesnt.</returns>
	public T GetUserSettingOrNew<T>()
		where T : new()
	{
		var si = GetSettingsInfo(typeof(T));
		return GetUserSettingOrNew<T>(si);
	}

	public T GetUserSettingOrNew<T>(SettingsInfo settingsInfo) where T : new()
	{
		var val = GetUserSetting<T>(settingsInfo, true);
		return val ?? new T();
	}

	public T GetUserSetting<T>(SettingsInfo settingsInfo, bool noFallback = false)
	{
		return GetUserSetting(settingsInfo, default(T), noFallback);
	}

	/// <summary>
	/// Lookup order is user cache, then the user row in the database, then the global setting
	/// unless noGlobalFallback is set.
	/// </summary>
	public T GetUserSetting<T>(SettingsInfo settingsInfo, T defaultValue, bool noGlobalFallback = false)
	{
		T cacheValue = default(T);

		//check user cache
		if(_cache.TryGetValue(GetUserKey(settingsInfo), out cacheValue))
		{ 
			return cacheValue;
		}

		var taskvalue = GetUserSettingsFromDatabase(typeof(T), settingsInfo.Section, settingsInfo.Key);
		// A missing row removes any cached user entry so a stale value is not served.
		SyncUserCache(settingsInfo.Section, settingsInfo.Key, taskvalue.Result);

		// Null only when no user row (or an empty value) is stored, also for value types.
		if (taskvalue.Result != null)
		{ 
			return (T)taskvalue.Result;
		}
				
		//look for system wide if not found
		if (!noGlobalFallback)
		{
			return GetGlobalSetting(settingsInfo, defaultValue);
		}

		return defaultValue;
	}

	public object GetUserSetting(Type settingsType, SettingsInfo settingsInfo, object defaultValue, bool noFallback = false)
	{
		object cacheValue = defaultValue;

		//check user cache
		if (_cache.TryGetValue(GetUserKey(settingsInfo), out cacheValue))
		{ 
			return cacheValue;
		}

		var taskvalue = GetUserSettingsFromDatabase(settingsType, settingsInfo.Section, settingsInfo.Key); //dont fallback to global
		SyncUserCache(settingsInfo.Section, settingsInfo.Key, taskvalue.Result);
				
		if (taskvalue.Result != null)
		{ 
			return taskvalue.Result;
		}

		//look for system wide if not found
		if (!noFallback)
		{
			return GetGlobalSetting(settingsType, settingsInfo, defaultValue);
		}

		return defaultValue;
	}

	public object GetGlobalSetting(Type settingsType, SettingsInfo settingsInfo, object defaultValue)
	{
		object cacheValue = defaultValue;

		//cache
		if(_cache.TryGetValue(GetKey(settingsInfo), out cacheValue) && cacheValue is not null)
		{
			return cacheValue;
		}
		
		//database	
		var setting = GetSettingModelFromDatabase(settingsInfo.Section, settingsInfo.Key).Result;
		var res = setting is null ? null : Serialization.Deserialize(settingsType, setting.DataValue);
		SyncGlobalCache(settingsInfo.Section, settingsInfo.Key, res);

		// With no row (or an empty value) the default value passed in is returned, but not cached.
		return res ?? defaultValue;
	}

	private async Task<object> GetUserSettingsFromDatabase(Type settingsType, string section, string key)
	{ 
		var setting = await GetSettingModelFromDatabase(section, key, _userId);
		if (setting is not null)
		{
			return Serialization.Deserialize(settingsType, setting.DataValue);
		}
						
		return null; 
	}

	private async Task<T> GetGlobalSettingsFromDatabase<T>(string section, string key)
	{ 
		var setting = await GetSettingModelFromDatabase(section, key);

		if (setting is not null)
		{
			return Serialization.Deserialize<T>(setting.DataValue);
		}
						
		return default(T); 
	}

	/// <summary>
	/// Sets the user setting.
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// <param name="setting">The setting.</param>
	public void SetUserSetting<T>(T setting)
	{
		var si = GetSettingsInfo(typeof(T));
		SetUserSetting(si, setting);
	}

	/// <summary>
	/// Sets the user setting.
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// <param name="setting">The setting.</param>
	public void SetUserSetting<T>(SettingsInfo settingsInfo, T setting)
	{
		AddOrSetUserSetting(settingsInfo.Section, settingsInfo.Key, setting);
	}

	public void SetUserSetting(Type settingType, SettingsInfo settingsInfo, object setting)
	{
		var serialized = Serialization.Serialize(settingType, setting);

		AddOrSetValueToDatabase(settingsInfo.Section, settingsInfo.Key, _userId, serialized);
	}

	/// <summary>
	/// Gets the global settings.
	/// </summary>
	/// <returns>The global settings if found, null otherwise.</returns>
	public T GetGlobalSetting<T>()
	{
		var si = GetSettingsInfo(typeof(T));
		return GetGlobalSetting(si, default(T));
	}

	/// <summary>
	/// Gets the global setting.
	/// </summary>
	/// <returns>A new instance if the setting doesn't exist in the Database, else the setting from the DataBase.</returns>
	public T GetGlobalSettingOrNew<T>()
		where T : new()
	{
		var si = GetSettingsInfo(typeof(T));
		var val = GetGlobalSetting(si, default(T));
		return val ?? new T();
	}

	public T GetGlobalSetting<T>(SettingsInfo settingsInfo, T defaultValue)
	{
		T cacheValue;

		//cache
		if(_cache.TryGetValue(GetKey(settingsInfo), out cacheValue) && cacheValue is not null)
		{
			return cacheValue;
		}
		
		//database
		var res = GetGlobalSettingsFromDatabase<T>(settingsInfo.Section, settingsInfo.Key);
		SyncGlobalCache(settingsInfo.Section, settingsInfo.Key, res.Result);
		// With no row (or an empty value) a reference or nullable setting returns the default value passed in, uncached.
		return res.Result ?? defaultValue;
	}

	public void SetGlobalSetting<T>(T setting)
	{
		var si = GetSettingsInfo(typeof(T));
		SetGlobalSetting(si, setting);
	}

	public void SetGlobalSetting<T>(SettingsInfo settingsInfo, T setting)
	{
		AddOrSetGlobalSetting(settingsInfo.Section, settingsInfo.Key, setting);
	}

	public void SetGlobalSetting(Type settingType, SettingsInfo settingsInfo, object setting)
	{
		var serialized = Serialization.Serialize(settingType, setting);
		AddOrSetValueToDatabase(settingsInfo.Section, settingsInfo.Key, null, serialized);
	}

	/// <summary>
	/// This method gets the settingsinfo from a type that needs to have the SettingsInfoAttribute
	/// </summary>
	private SettingsInfo GetSettingsInfo(Type settingsType)
	{
		// Keyed by full type name; a type without SettingsInfoAttribute throws every time because
		// failures are never cached.
		var typeName = settingsType.FullName; 

		if (m_settingsInfoCache.TryGetValue(typeName, out var settingsInfo))
		{
			return settingsInfo;
		}

		var attribute = settingsType.GetAttribute<DataClasses.AttributeClasses.SettingsInfoAttribute>();
		if (attribute == null)
		{
			throw new ArgumentException(typeName + " has no SettingsInfoAttribute");
		}
		var si = new SettingsInfo
		{
			Section = attribute.Section,
			Key = attribute.Key
		};
		m_settingsInfoCache[typeName] = si;
		return si;
	}

	/// <summary>
	/// Adds or sets the user setting in the database.
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// <param name="section">The section.</param>
	/// <param name="key">The key.</param>
	/// <param name="value">The value.</param>
	private void AddOrSetUserSetting<T>(string section, string key, T value)
	{
		// The cache is set before the save, which then completes before this returns.
		SyncUserCache(section, key, value);

		var serialized = Serialization.Serialize(value); 
		AddOrSetValueToDatabase(section, key, _userId, serialized);
	}
	
	private void SyncUserCache<T>(string section, string key, T value)
	{
		if (value is null)
		{
			_cache.Remove(GetUserKey(section, key));
			return;
		}
		// User entries are added without a policy, so LazyCache's default expiry applies.
		_cache.Add(GetUserKey(section, key), value);
	}

	private void SyncGlobalCache<T>(string section, string key, T value)
	{		
		var k = GetKey(section, key);
		if (value is null)
		{ 
			_cache.Remove(k);
			return;
		}

		// Global entries expire after 10 minutes without use and always within 8 hours.
		_cache.Add(k, 
			value, 
			new CacheItemPolicy
			{
				SlidingExpiration = TimeSpan.FromMinutes(10),
				AbsoluteExpiration = DateTime.UtcNow.AddHours(8) 
			});
	}

	/// <summary>
	/// Adds or sets the global setting in the database.
	/// </summary>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	/// <param name="section">The section.</param>
	/// <param name="key">The key.</param>
	/// <param name="value">The value.</param>
	private void AddOrSetGlobalSetting<T>(string section, string key, T value)
	{
		SyncGlobalCache(section, key, value);
					
		var serialized = Serialization.Serialize(value); 
		AddOrSetValueToDatabase(section, key, null, serialized);
	}

	/// <summary>
	/// Adds or sets the setting in the database.
	/// </summary>
	/// <param name="section">The section.</param>
	/// <param name="key">The key.</param>
	/// <param name="userId">The user identifier.</param>
	/// <param name="value">The value.</param>
	private void AddOrSetValueToDatabase(string section, string key, int? userId, string value)
	{
		ArgumentNullException.ThrowIfNull(value);

		var val = GetSettingModelFromDatabase(section, key, userId).Result;

		if (val is null)
		{
			val = new Setting
			{
				KeyName = key,
				Section = section,
				IsGlobalSetting = userId == null ? true : false,
			};
			_ctx.Settings.Add(val);
		}

		val.DataValue = value;

		_ctx.SaveChanges();
	}

	private async Task<Setting?> GetSettingModelFromDatabase(string section, string key, int? userId = null)
	{
		IQueryable<Setting> res = _ctx.Settings.Where(n => n.Section == section && n.KeyName == key);
		
		if (userId is not null)
		{
			// User rows match on Uc and must not be flagged as global.
			res = res.Where(n => n.Uc == userId && n.IsGlobalSetting == false);
		}
		else 
		{
			res = res.Where(n => n.IsGlobalSetting == true);
		}

		return await res.FirstOrDefaultAsync();
	}	
}
