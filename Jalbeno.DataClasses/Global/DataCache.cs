using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The master-data cache: per ts_Data class, the rows read once (the whole table when a list is asked for)
    /// and the rows handed in by callers, by primary key. Saving or deleting a row keeps a cached table current.
    /// </summary>
    public class DataCache : IDataCache
    {
        private sealed class Entry
        {
            public readonly object Lock = new object();
            public readonly Dictionary<string, ts_DataBase> ByKey = new Dictionary<string, ts_DataBase>();
            public bool Complete;
        }

        private readonly ConcurrentDictionary<Type, Entry> m_entries = new ConcurrentDictionary<Type, Entry>();

        /// <summary>
        /// The rows the loaders read within each load, by class and key. A load is one flow of ts_Security.RunAs (a server
        /// request or a job) and ends with it; outside one nothing is kept. The latest read of a key is kept while the
        /// code that read it still holds the row.
        /// </summary>
        private readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, ConcurrentDictionary<(Type, int), WeakReference<ts_DataBase>>> m_loads = new();

        private static string Key(object key) => Convert.ToString(key, System.Globalization.CultureInfo.InvariantCulture);

        private static Type EntityType(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ts_DataBase_C<>)) return t.GetGenericArguments()[0];
            return type;
        }

        /// <summary>Number of rows held.</summary>
        public int Count => m_entries.Values.Sum(e => e.ByKey.Count);

        private Entry Loaded<TC, T>() where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
        {
            var entry = m_entries.GetOrAdd(typeof(T), _ => new Entry());
            lock (entry.Lock)
            {
                if (!entry.Complete)
                {
                    var connection = ts_evt.aktConnection ?? throw new InvalidOperationException("ts_evt.aktConnection is not set.");
                    var rows = (TC)Activator.CreateInstance(typeof(TC), connection);
                    foreach (var row in rows) entry.ByKey[Key(row.PrimaryKey)] = row;
                    entry.Complete = true;
                }
            }
            return entry;
        }

        public IList<T> GetMasterDataList<TC, T>() where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
        {
            var entry = Loaded<TC, T>();
            lock (entry.Lock) return entry.ByKey.Values.Cast<T>().OrderBy(n => n.PrimaryKey as IComparable).ToList();
        }

        /// <summary>
        /// The cached row of the key; a row not cached yet is read on its own when the loader can read by key,
        /// otherwise with the whole table (once).
        /// </summary>
        public T GetDataByPrimaryKeyOrDefault<TC, T>(object key) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
        {
            if (key == null) return null;
            var entry = m_entries.GetOrAdd(typeof(T), _ => new Entry());
            lock (entry.Lock)
                if (entry.ByKey.TryGetValue(Key(key), out var hit)) return (T)hit;
            // A row added since the whole table was read (e.g. through the API) is read on its own where it can be.
            var byKey = key is int && typeof(TC).GetConstructor(new[] { typeof(Connection.TsDBA), typeof(int) }) != null;
            if (!byKey) entry = Loaded<TC, T>();
            else
            {
                var connection = ts_evt.aktConnection ?? throw new InvalidOperationException("ts_evt.aktConnection is not set.");
                var rows = (TC)Activator.CreateInstance(typeof(TC), connection, key);
                lock (entry.Lock)
                    foreach (var row in rows) entry.ByKey[Key(row.PrimaryKey)] = row;
            }
            lock (entry.Lock) return entry.ByKey.TryGetValue(Key(key), out var found) ? (T)found : null;
        }

        /// <summary>
        /// A related row by its key: the row read for the key within the current load (see m_loads), so that the same key
        /// gives the same object there; read anew outside a load or when the load holds none.
        /// </summary>
        public T GetLoadedRow<TC, T>(Connection.TsDBA connection, int key) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => ts_Security.Flow is { } flow && m_loads.TryGetValue(flow, out var rows) && rows.TryGetValue((typeof(T), key), out var held) && held.TryGetTarget(out var row)
                ? (T)row : ((TC)Activator.CreateInstance(typeof(TC), connection ?? ts_evt.aktConnection, key)).Find(_ => true);

        /// <summary>Keeps a row a loader of T read in the current load.</summary>
        internal void OnLoaded<T>(T row) where T : ts_DataBase
        {
            if (ts_Security.Flow is { } flow && row.PrimaryKey is int key) m_loads.GetOrCreateValue(flow)[(typeof(T), key)] = new WeakReference<ts_DataBase>(row);
        }

        public T GetDataByPrimaryKey<TC, T>(object key) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => GetDataByPrimaryKeyOrDefault<TC, T>(key) ?? throw new KeyNotFoundException($"{typeof(T).Name} {key} not found.");

        public IList<T> GetDataByPrimaryKeys<TC, T>(IEnumerable<int> keys) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => keys.Select(k => GetDataByPrimaryKey<TC, T>(k)).ToList();

        public IList<T> GetDataByPrimaryKeys<TC, T>(IEnumerable<string> keys) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => keys.Select(k => GetDataByPrimaryKey<TC, T>(k)).ToList();

        /// <summary>The rows of the keys that exist; unknown keys are left out.</summary>
        public IList<T> GetDataByPrimaryKeysOrDefault<TC, T>(IEnumerable<int> keys) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => keys.Select(k => GetDataByPrimaryKeyOrDefault<TC, T>(k)).Where(n => n != null).ToList();

        public IList<T> GetDataByPrimaryKeysOrDefault<TC, T>(IEnumerable<string> keys) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => keys.Select(k => GetDataByPrimaryKeyOrDefault<TC, T>(k)).Where(n => n != null).ToList();

        /// <summary>The rows of the ids in a comma separated id list ("3,7,12", as JoinIdString writes it); unknown ids are left out.</summary>
        public IList<T> GetDataByPrimaryKeysOrDefault<TC, T>(string idList) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => GetDataByPrimaryKeysOrDefault<TC, T>((idList ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(n => int.TryParse(n, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var id) ? id : (int?)null)
                .Where(n => n.HasValue).Select(n => n.Value));

        /// <summary>Rows whose names match: the text is split at ',' and ';' and each row tested against the parts.</summary>
        public IList<T> GetDataByNames<TC, T>(string names, Func<T, string[], bool> match) where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
        {
            var parts = (names ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            return parts.Length == 0 ? new List<T>() : GetMasterDataList<TC, T>().Where(n => match(n, parts)).ToList();
        }

        /// <summary>A new, unsaved row; it joins the cache when saved.</summary>
        public T GetDataNew<TC, T>() where TC : ts_DataBase_C<T> where T : ts_DataBase, new()
            => new T { Connection = ts_evt.aktConnection };

        public bool ContainsPrimaryKey<T>(object key) where T : ts_DataBase
            => m_entries.TryGetValue(typeof(T), out var e) && e.ByKey.ContainsKey(Key(key));

        public void AddDataClass<T>(T row) where T : ts_DataBase => AddRangeDataClass(new[] { row });

        public void AddRangeDataClass<T>(IEnumerable<T> rows) where T : ts_DataBase
        {
            var entry = m_entries.GetOrAdd(typeof(T), _ => new Entry());
            lock (entry.Lock)
                foreach (var row in rows.Where(n => !n.IsNew)) entry.ByKey[Key(row.PrimaryKey)] = row;
        }

        /// <summary>Forgets the rows of one class (given as the class or its loader).</summary>
        public void Remove<T>() => m_entries.TryRemove(EntityType(typeof(T)), out _);

        public void Clear() => m_entries.Clear();

        /// <summary>The entry of the row's class or of the class it derives from (a loader reads a class family).</summary>
        private Entry EntryOf(ts_DataBase row)
        {
            for (var t = row.GetType(); t != typeof(ts_DataBase); t = t.BaseType)
                if (m_entries.TryGetValue(t, out var e)) return e;
            return null;
        }

        internal void OnSaved(ts_DataBase row)
        {
            var e = EntryOf(row);
            if (e != null) lock (e.Lock) e.ByKey[Key(row.PrimaryKey)] = row;
        }

        internal void OnDeleted(ts_DataBase row)
        {
            var e = EntryOf(row);
            if (e != null) lock (e.Lock) e.ByKey.Remove(Key(row.PrimaryKey));
            if (ts_Security.Flow is { } flow && m_loads.TryGetValue(flow, out var rows) && row.PrimaryKey is int key)
                for (var t = row.GetType(); t != typeof(ts_DataBase); t = t.BaseType) rows.TryRemove((t, key), out _);
        }
    }
}
