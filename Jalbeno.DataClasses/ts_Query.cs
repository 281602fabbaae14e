using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Npgsql;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A SELECT over one table, built by a loader and narrowed by its filter. Values always go in as parameters;
    /// column names are resolved against the database (<see cref="C"/>).
    /// </summary>
    public sealed class ts_Query
    {
        private readonly List<string> m_conditions = new List<string>();

        public ts_Query(TsDBA connection, string table)
        {
            Connection = connection;
            Table = table;
        }

        public TsDBA Connection { get; }
        /// <summary>Real (unquoted) name of the table.</summary>
        public string Table { get; }
        public List<NpgsqlParameter> Parameters { get; } = new List<NpgsqlParameter>();
        public string OrderBy { get; set; }

        /// <summary>The quoted column of this table, or of another table given by its candidate names.</summary>
        public string C(string column, params string[] otherTable)
        {
            var table = otherTable.Length == 0 ? Table : Connection.FindTable(otherTable) ?? throw new InvalidOperationException($"Table {otherTable[0]} not found.");
            var name = Connection.FindColumn(table, column) ?? throw new InvalidOperationException($"Column {column} not found in table {table}.");
            return TsDBA.Quote(name);
        }

        /// <summary>The quoted name of another table.</summary>
        public string T(params string[] tableNames) => TsDBA.Quote(Connection.FindTable(tableNames) ?? throw new InvalidOperationException($"Table {tableNames[0]} not found."));

        /// <summary>Adds a value as parameter and returns its placeholder.</summary>
        public string P(object value)
        {
            var name = "p" + Parameters.Count;
            Parameters.Add(new NpgsqlParameter(name, ts_DataBase.ToDbValue(value)));
            return "@" + name;
        }

        public ts_Query Where(string condition)
        {
            m_conditions.Add("(" + condition + ")");
            return this;
        }

        public ts_Query Equal(string column, object value)
            => value == null ? Where(C(column) + " IS NULL") : Where(C(column) + " = " + P(value));

        public ts_Query In<T>(string column, IEnumerable<T> values)
        {
            var list = values.Select(v => ts_DataBase.ToDbValue(v)).ToArray();
            if (list.Length == 0) return Where("FALSE");
            return Where(C(column) + " IN (" + string.Join(", ", list.Select(P)) + ")");
        }

        public string ToSql()
        {
            var sql = "SELECT * FROM " + TsDBA.Quote(Table);
            if (m_conditions.Count > 0) sql += " WHERE " + string.Join(" AND ", m_conditions);
            if (!string.IsNullOrEmpty(OrderBy)) sql += " ORDER BY " + OrderBy;
            return sql;
        }
    }
}
