using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Base of the ts_Data*_C loaders: reads the rows of T's table (all, one key, or what a filter selects) and
    /// holds them; new rows made with GetNew join the list and are inserted by Save.
    /// </summary>
    public abstract class ts_DataBase_C<T> : List<T> where T : ts_DataBase, new()
    {
        protected ts_DataBase_C(TsDBA connection) : this(connection, (ts_DataFilter)null, null) { }

        protected ts_DataBase_C(TsDBA connection, int primaryKey) : this(connection, new KeyFilter(new object[] { primaryKey }), null) { }

        protected ts_DataBase_C(TsDBA connection, IEnumerable<int> primaryKeys) : this(connection, new KeyFilter(primaryKeys.Cast<object>()), null) { }

        protected ts_DataBase_C(TsDBA connection, ts_DataFilter filter, ts_DataUser userContext)
        {
            Connection = connection;
            UserContext = userContext;
            if (connection != null) Load(filter);
        }

        /// <summary>Reads all rows when load is true, none otherwise (a list for new rows).</summary>
        protected ts_DataBase_C(TsDBA connection, bool load)
        {
            Connection = connection;
            if (load && connection != null) Load(null);
        }

        public TsDBA Connection { get; }
        public ts_DataUser UserContext { get; }

        /// <summary>Reads the rows the filter selects (all rows without one) and adds them.</summary>
        protected void Load(ts_DataFilter filter)
        {
            var info = ts_DataBase.GetTableInfo(typeof(T));
            var table = Connection.FindTable(info.TableNames) ?? throw new InvalidOperationException($"Table {info.TableNames[0]} not found.");
            var query = new ts_Query(Connection, table);
            filter?.Apply(query);
            if (UserContext != null && !UserContext.IsDbo) ApplyUserContext(query, filter);
            if (string.IsNullOrEmpty(query.OrderBy)) query.OrderBy = query.C(info.KeyColumn);
            AddRange(Connection.ExecuteReaderToList(query.ToSql(), r =>
            {
                var item = Create(r);
                item.Load(r, Connection);
                ts_evt.DataCache.OnLoaded(item);
                return item;
            }, CommandType.Text, query.Parameters.ToArray()));
        }

        /// <summary>Narrows the query to the rows the user context may see (all by default).</summary>
        protected virtual void ApplyUserContext(ts_Query query, ts_DataFilter filter) { }

        /// <summary>The object a row is read into; loaders of a class family pick the subclass here.</summary>
        protected virtual T Create(System.Data.IDataRecord record) => new T();

        public T GetNew()
        {
            var item = new T { Connection = Connection };
            Add(item);
            return item;
        }

        /// <summary>The saved rows by their integer key.</summary>
        public Dictionary<int, T> PrimaryKeyDataDictionary => this.Where(n => !n.IsNew).ToDictionary(n => n.ID);

        /// <summary>Saves every new or changed row; false if one of them fails.</summary>
        public bool Save()
        {
            var ok = true;
            foreach (var item in this.Where(n => n.IsDirty).ToList())
                ok &= item.Save(out _);
            return ok;
        }

        private sealed class KeyFilter : ts_DataFilter
        {
            private readonly object[] m_keys;
            public KeyFilter(IEnumerable<object> keys) { m_keys = keys.ToArray(); }
            protected internal override void Apply(ts_Query query)
                => query.In(ts_DataBase.GetTableInfo(typeof(T)).KeyColumn, m_keys);
        }
    }
}
