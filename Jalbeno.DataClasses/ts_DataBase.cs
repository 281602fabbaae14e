/*
 * Keeps one table row as a case-insensitive map of column values, plus a snapshot taken when the
 * row was read; the difference between the two is what counts as changed. Load fills both from a
 * data record, and the typed getters convert values on the way out. Save writes an INSERT or
 * UPDATE with numbered parameters, then reads the returned row back through Load, so values,
 * snapshot and IsNew follow the database. Delete removes the row by its loaded key, and both Save
 * and Delete report to the data cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Npgsql;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Base of the ts_Data classes: one row of the table named by the class's <see cref="ts_TableAttribute"/>.
    /// The row's values are kept by column name; a change is remembered until Save writes it (stamping LM/UM) or
    /// RejectChanges drops it.
    /// </summary>
    public abstract class ts_DataBase : ts_DataClass, IDataClass
    {
        /// <summary>
        /// Current values. A column never read or set is absent, and GetValue then gives null, the
        /// same as a stored NULL.
        /// </summary>
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Snapshot from the last Load. Load replaces it with a new copy, so later Sets never reach
        /// it; it is empty for a new row.
        /// </summary>
        private Dictionary<string, object> m_original = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public TsDBA Connection { get; set; }

        /// <summary>
        /// Only Load sets it to false, and Save reaches Load through the returned row.
        /// </summary>
        public bool IsNew { get; private set; } = true;

        private bool? m_isDirty;
        /// <summary>
        /// An assigned value overrides the computed one until the next Load clears it. True forces
        /// Save to write an unchanged row, and false makes Save return true without writing.
        /// </summary>
        public bool IsDirty { get => m_isDirty ?? (IsNew || ChangedColumns().Any()); set => m_isDirty = value; }

        protected ts_TableAttribute TableInfo => GetTableInfo(GetType());

        internal static ts_TableAttribute GetTableInfo(Type type)
            => type.GetCustomAttribute<ts_TableAttribute>() ?? throw new InvalidOperationException($"{type.Name} names no table.");

        /// <summary>Value of the key column.</summary>
        public object PrimaryKey => GetValue(TableInfo.KeyColumn);

        /// <summary>
        /// Example: a key loaded as Int64 42 gives 42, and a new row without a key gives 0.
        /// </summary>
        public int ID => PrimaryKey is null ? 0 : Convert.ToInt32(PrimaryKey);

        public DateTime LastModified => Get<DateTime>("LM");
        public DateTime Created => Get<DateTime>("LC");

        #region values
        public object GetValue(string column) => m_values.TryGetValue(column, out var v) ? v : null;

        protected T Get<T>(string column) => ConvertValue<T>(GetValue(column));

        protected void Set(string column, object value) => m_values[column] = ToDbValue(value);

        /// <summary>The period of two date columns; an empty start or end is open (MinValue, MaxValue).</summary>
        protected Jalbeno.Framework.Tools.Zeitraum GetPeriod(string startColumn, string endColumn)
            => new Jalbeno.Framework.Tools.Zeitraum(Get<DateTime?>(startColumn) ?? DateTime.MinValue, Get<DateTime?>(endColumn) ?? DateTime.MaxValue);

        /// <summary>
        /// Example: a smallint 2 read as CheckListItemStatus goes through Enum.ToObject, and a
        /// boxed int read as int? passes the type test directly. Date and time values convert
        /// between DateTime and DateOnly and between TimeSpan and TimeOnly. Anything else goes to
        /// Convert.ChangeType, which throws when no conversion exists.
        /// </summary>
        internal static T ConvertValue<T>(object value)
        {
            if (value == null || value is DBNull) return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value is T t) return t;
            if (target.IsEnum) return (T)Enum.ToObject(target, Convert.ToInt64(value));
            if (target == typeof(DateOnly) && value is DateTime dt) return (T)(object)DateOnly.FromDateTime(dt);
            if (target == typeof(DateTime) && value is DateOnly d) return (T)(object)d.ToDateTime(TimeOnly.MinValue);
            if (target == typeof(TimeOnly) && value is TimeSpan ts) return (T)(object)TimeOnly.FromTimeSpan(ts);
            if (target == typeof(TimeSpan) && value is TimeOnly time) return (T)(object)time.ToTimeSpan();
            return (T)Convert.ChangeType(value, target);
        }

        /// <summary>What a value is stored as: enums as their number, null as null.</summary>
        public static object ToDbValue(object value)
        {
            if (value == null || value is DBNull) return null;
            // Enums become Int32 here, which is why Get turns them back through Enum.ToObject. A
            // caller that wants another width converts before Set, as Category does.
            if (value is Enum e) return Convert.ToInt32(e);
            return value;
        }

        /// <summary>
        /// A column missing from the snapshot counts as changed only when it holds a value.
        /// Otherwise the boxed values are compared with Equals, so setting Int32 5 over a loaded
        /// Int32 5 is no change, while Int64 5 over Int32 5 is one.
        /// </summary>
        private IEnumerable<string> ChangedColumns()
            => m_values.Where(kv => !m_original.TryGetValue(kv.Key, out var o) ? kv.Value != null : !Equals(o, kv.Value)).Select(kv => kv.Key);

        /// <summary>Copies the column values, not the key and the change stamps, into another row of the same table.</summary>
        public void CopyValuesTo(ts_DataBase target)
        {
            // Writes straight into the target's values and leaves its snapshot alone, so the
            // copied columns show as changes on the target.
            foreach (var kv in m_values)
                if (!string.Equals(kv.Key, TableInfo.KeyColumn, StringComparison.OrdinalIgnoreCase) && !new[] { "LC", "UC", "LM", "UM" }.Contains(kv.Key, StringComparer.OrdinalIgnoreCase))
                    target.m_values[kv.Key] = kv.Value;
        }

        /// <summary>The value of a column as it was loaded (before unsaved changes).</summary>
        protected T GetOriginal<T>(string column) => ConvertValue<T>(m_original.TryGetValue(column, out var v) ? v : null);

        /// <summary>Whether the column holds an unsaved change.</summary>
        protected bool IsChanged(string column) => ChangedColumns().Contains(column, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Called by ts_DataBase_C for each row it reads, and by Save for the row the database
        /// returns.
        /// </summary>
        internal void Load(IDataRecord record, TsDBA connection)
        {
            m_values.Clear();
            for (var i = 0; i < record.FieldCount; i++)
                m_values[record.GetName(i)] = record.IsDBNull(i) ? null : record.GetValue(i);
            // The snapshot is taken after filling, so a freshly loaded row has no changed columns.
            m_original = new Dictionary<string, object>(m_values, StringComparer.OrdinalIgnoreCase);
            Connection = connection;
            IsNew = false;
            // Clears any IsDirty override, so dirtiness is computed again from the new snapshot.
            m_isDirty = null;
        }
        #endregion

        /// <summary>
        /// Restores values from the snapshot, but leaves IsNew and any IsDirty override as they
        /// are. A new row, whose snapshot is empty, loses all its values.
        /// </summary>
        public void RejectChanges()
        {
            m_values.Clear();
            foreach (var kv in m_original) m_values[kv.Key] = kv.Value;
        }

        public bool Save() => Save(out _);

        /// <summary>Inserts a new row or updates the changed columns of a loaded one, with LC/UC and LM/UM stamps.</summary>
        public virtual bool Save(out string message)
        {
            message = string.Empty;
            // A clean row succeeds without touching the database.
            if (!IsDirty) return true;
            var con = Connection ?? ts_evt.aktConnection ?? throw new InvalidOperationException("No connection.");
            var info = TableInfo;
            var table = con.FindTable(info.TableNames) ?? throw new InvalidOperationException($"Table {info.TableNames[0]} not found.");
            var now = DateTime.Now;
            // Cut to whole seconds with kind Unspecified; every L stamp of this save gets this
            // same value.
            now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Unspecified);
            // With no signed-in user, the UC and UM stamps are skipped below and only LC and LM
            // are written.
            var user = ts_evt.Security?.User?.UserID;
            var stamps = IsNew ? new[] { "LC", "UC", "LM", "UM" } : new[] { "LM", "UM" };
            // A new row inserts each column that holds a value, while a loaded row updates only
            // its changed columns.
            var changes = (IsNew ? m_values.Where(kv => kv.Value != null).Select(kv => kv.Key) : ChangedColumns()).ToList();
            // A key of null or 0 is left out of the INSERT so that the database supplies it. A
            // nonzero key is inserted as set.
            if (IsNew && Convert.ToInt64(PrimaryKey ?? 0) == 0) changes.RemoveAll(c => string.Equals(c, info.KeyColumn, StringComparison.OrdinalIgnoreCase));
            // Stamps are written only for columns the table has.
            foreach (var s in stamps.Where(n => n.StartsWith("L") || user != null))
                if (con.FindColumn(table, s) != null)
                {
                    m_values[s] = s.StartsWith("L") ? now : user;
                    if (!changes.Contains(s, StringComparer.OrdinalIgnoreCase)) changes.Add(s);
                }
            // For a new row, each required column not yet set gets the value RequiredColumns pairs
            // with it; the key column is skipped.
            if (IsNew)
                foreach (var (column, value) in con.RequiredColumns(table))
                    if (!changes.Contains(column, StringComparer.OrdinalIgnoreCase) && !string.Equals(column, info.KeyColumn, StringComparison.OrdinalIgnoreCase))
                    {
                        m_values[column] = value;
                        changes.Add(column);
                    }
            var parameters = new List<NpgsqlParameter>();
            // Adds a parameter and returns its placeholder: the first call gives @p0, the next
            // @p1, and null is sent as DBNull.
            string P(object v) { parameters.Add(new NpgsqlParameter("p" + parameters.Count, v ?? DBNull.Value)); return "@p" + (parameters.Count - 1); }
            // Resolves the column's name as the table spells it and quotes it. An unknown column
            // throws before any SQL runs.
            string Col(string c) => TsDBA.Quote(con.FindColumn(table, c) ?? throw new InvalidOperationException($"Column {c} not found in table {table}."));
            var key = Col(info.KeyColumn);
            string sql;
            // Example: a loaded row with a changed Name and user 7 gives the changes Name, LM, UM
            // and the SQL UPDATE "table" SET "Name" = @p0, "LM" = @p1, "UM" = @p2 WHERE "key" =
            // @p3 RETURNING *. The WHERE uses the loaded key, so a changed key still finds the
            // row.
            if (IsNew)
                sql = $"INSERT INTO {TsDBA.Quote(table)} ({string.Join(", ", changes.Select(Col))}) VALUES ({string.Join(", ", changes.Select(c => P(m_values[c])))}) RETURNING *";
            else
                sql = $"UPDATE {TsDBA.Quote(table)} SET {string.Join(", ", changes.Select(c => Col(c) + " = " + P(m_values[c])))} WHERE {key} = {P(m_original[info.KeyColumn])} RETURNING *";
            // Each returned row goes through Load, which refreshes values and snapshot, sets IsNew
            // to false and clears the IsDirty override.
            var rows = con.ExecuteReaderToList(sql, r => { Load(r, con); return true; }, CommandType.Text, parameters.ToArray());
            // No row back, as when the UPDATE's key matches nothing, is reported as false with a
            // message.
            if (rows.Count == 0)
            {
                message = $"{GetType().Name} {PrimaryKey} not found.";
                return false;
            }
            // Only a save that got a row back reaches the cache.
            ts_evt.DataCache.OnSaved(this);
            return true;
        }

        public virtual bool Delete()
        {
            // A row never saved has nothing to delete and counts as deleted.
            if (IsNew) return true;
            var con = Connection ?? ts_evt.aktConnection;
            var info = TableInfo;
            var table = con.FindTable(info.TableNames);
            // Matches on the loaded key value, not the current one.
            var n = con.ExecuteNonQuery($"DELETE FROM {TsDBA.Quote(table)} WHERE {TsDBA.Quote(con.FindColumn(table, info.KeyColumn))} = @p0",
                new NpgsqlParameter("p0", m_original[info.KeyColumn]));
            // The cache is told even when no row was deleted; the return value says whether one
            // was.
            ts_evt.DataCache.OnDeleted(this);
            return n > 0;
        }

        public override string ToString() => $"{GetType().Name} {PrimaryKey}";
    }
}
