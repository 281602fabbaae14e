/*
 * Keeps a read-only lookup from integer primary key to entity for each type, loaded untracked on
 * the first request for that type. The lookup is held in IMemoryCache, keyed by the Type itself,
 * for 120 hours. Location and ActivityType have their own loaders, and the ActivityType loader
 * brings the CastRules along. Other types go through a generic loader that reads the primary key
 * from the EF model. Database changes are not seen until the entry expires.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using System.Collections.Frozen;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Jalbeno.Data.Models;

namespace Jalbeno.Data;

public class MasterDataCache
{


        
    private  JalbenoContext _jalbenoContext;
    private readonly IMemoryCache _cache;

    public MasterDataCache (JalbenoContext context, IMemoryCache cache)
    {
        _jalbenoContext = context;
        _cache = cache;
    }

    public T? GetObjectByPrimaryKey<T>(int primaryKeyId) where T : class
    {


            
        FrozenDictionary<int, T> locationDict;

        // A hit needs both the key and the exact FrozenDictionary<int, T> type; anything else
        // reloads the whole table.
        if (_cache.TryGetValue(typeof (T), out object objectDict) && objectDict is FrozenDictionary<int, T> x)
        {
            locationDict = x;
        }
        else
        {
            locationDict = GetData<T>(_jalbenoContext);
            AddToCache(_cache, locationDict);
        }


        // E.g. GetObjectByPrimaryKey<Location>(5) returns the location with LocationId 5, or null
        // when no location has that id.
        return locationDict.TryGetValue(primaryKeyId, out T e) ? e : null;
    }


    private static void AddToCache<T>(IMemoryCache cache, FrozenDictionary<int, T> locationDict) where T : class
    {
        // The entry is committed to the cache when it is disposed at the end of the method, after
        // Value and expiry are set.
        using var entry = cache.CreateEntry(typeof (T));//set cache entry options
        entry.Value = locationDict;
        entry.AbsoluteExpiration = DateTime.UtcNow.AddHours(120);
    }

    private static FrozenDictionary<int, T> GetDictionary<T>(JalbenoContext context) where T : class
    {
        Type entityType = typeof(T);
        var efEntityType = context.Model.FindEntityType(entityType);
        if (efEntityType == null)
            throw new ApplicationException($"{entityType} is no context type");


        var primaryKey =  efEntityType.FindPrimaryKey();
        if (primaryKey == null)
            throw new ApplicationException($"No PrimaryKey Property found in ({entityType})");


        // Composite keys are refused, because only a single int can index the dictionary.
        if (primaryKey.Properties.Count != 1)
            throw new ApplicationException($"No {primaryKey.Properties.Count} PrimaryKey Properties found in ({entityType})");

        var primaryKeyProp = primaryKey.Properties.First();
        if (primaryKeyProp.ClrType != typeof(int))
            throw new ApplicationException($"{primaryKeyProp.Name} in ({entityType} is not a int)");


        var set = context.Set<T>();
  
        // The key is read through EF's entry for each loaded entity, so T needs no known key
        // property at compile time.
        return set.AsNoTracking().ToFrozenDictionary(x=>(int)context.Entry(x).Property(primaryKeyProp).OriginalValue!, x=>x);

    }
        
    private static FrozenDictionary<int, T> GetData<T>(JalbenoContext context) where T : class
    {
        Type entityType = typeof(T);
        if (entityType == typeof (Location))
            return context.Locations.AsNoTracking().ToFrozenDictionary(n=>n.LocationId, (n)=>(T)(object)n);
        if (entityType == typeof(ActivityType))
            return context.ActivityTypes.AsNoTracking().Include(n=>n.CastRules).ToFrozenDictionary(n=>n.ActivityTypeId, (n)=>(T)(object)n);

        return GetDictionary<T>(context);
    }


}
