/*
 * Runs SQL on PostgreSQL through Npgsql and keeps a cache of the current schema's table and column
 * names, so that callers can resolve names without regard to case. Every execution method goes
 * through Run. Run uses the transaction stored in an AsyncLocal slot when one is set; otherwise it
 * opens a connection of its own and disposes it when the call returns. The schema cache is built
 * lazily from information_schema under a lock, and ClearSchema drops it. StartTransaction and
 * EndTransaction must be called in the same asynchronous flow, because the AsyncLocal value is
 * only visible there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;

namespace Jalbeno.DataClasses.Connection
{
    /// <summary>
    /// The legacy layer's connection to the database. Every call takes a pooled connection of its own unless a
    /// transaction is open (StartTransaction .. EndTransaction), which then carries the calls of the same flow
    /// (request); other flows are not drawn into it.
    /// Table and column names are matched without regard to case against the current schema, as SQL Server did.
    /// </summary>
    public class TsDBA
    {
        /// <summary>
        /// Guards m_schema, so that loading and clearing the cache happen one at a time.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Maps table name to column name to column, with both levels ignoring case, so
        /// "cashcommands" finds "CashCommands". It is null until first use and again after
        /// ClearSchema.
        /// </summary>
        private Dictionary<string, Dictionary<string, Column>> m_schema;
        /// <summary>
        /// Each asynchronous flow sees its own value, so a transaction started in one request
        /// leaves the calls of other requests on their own connections.
        /// </summary>
        private readonly System.Threading.AsyncLocal<NpgsqlTransaction> m_transaction = new System.Threading.AsyncLocal<NpgsqlTransaction>();
        /// <summary>
        /// Counts the ended transactions of all flows together; only EndTransaction changes it, and
        /// it does so atomically.
        /// </summary>
        private int m_transactionCount;

        public TsDBA(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public TsDBA(ConnectionInfo info) : this(info.ConnectionString)
        {
        }

        public string ConnectionString { get; }

        public NpgsqlConnection OpenConnection()
        {
            var con = new NpgsqlConnection(ConnectionString);
            // The caller owns the returned open connection and must dispose it.
            con.Open();
            return con;
        }

        #region schema
        /// <summary>Forgets the table and column names read from the database (read again on next use).</summary>
        public void ClearSchema()
        {
            lock (m_lock) m_schema = null;
        }

        private sealed class Column
        {
            public string Name;
            /// <summary>NOT NULL without default: an insert must give a value.</summary>
            public bool Required;
            public string DataType;
        }

        private Dictionary<string, Dictionary<string, Column>> Schema(bool reload)
        {
            lock (m_lock)
            {
                // With reload true, the names are read again even when they are cached.
                if (m_schema != null && !reload) return m_schema;
                var schema = new Dictionary<string, Dictionary<string, Column>>(StringComparer.OrdinalIgnoreCase);
                // The query runs while the lock is held; inside a transaction it runs on that
                // transaction's connection.
                Run(cmd =>
                {
                    // The third column is true only for NOT NULL columns that the database cannot
                    // fill itself, so identity and generated columns are not counted as required.
                    cmd.CommandText = "SELECT table_name, column_name, is_nullable = 'NO' AND column_default IS NULL AND is_identity = 'NO' AND is_generated = 'NEVER', data_type " +
                                      "FROM information_schema.columns WHERE table_schema = current_schema() ORDER BY ordinal_position";
                    using var r = cmd.ExecuteReader();
                    while (r.Read())
                    {
                        // Rows arrive one per column, and the first column of a table creates that
                        // table's dictionary.
                        if (!schema.TryGetValue(r.GetString(0), out var cols))
                            schema[r.GetString(0)] = cols = new Dictionary<string, Column>(StringComparer.OrdinalIgnoreCase);
                        cols[r.GetString(1)] = new Column { Name = r.GetString(1), Required = r.GetBoolean(2), DataType = r.GetString(3) };
                    }
                    return 0;
                });
                return m_schema = schema;
            }
        }

        /// <summary>The real name of the first of the given tables that exists, or null.</summary>
        public string FindTable(params string[] candidates)
        {
            // The first pass uses the cache. The reload pass runs only when no candidate was
            // found, so a table created after the cache was filled is still found.
            foreach (var reload in new[] { false, true })
            {
                var schema = Schema(reload);
                foreach (var c in candidates)
                    if (schema.ContainsKey(c)) return schema.Keys.First(k => string.Equals(k, c, StringComparison.OrdinalIgnoreCase));
            }
            return null;
        }

        /// <summary>The real name of a column of a table (as FindTable returned it), or null.</summary>
        public string FindColumn(string table, string column)
        {
            // Reads the cache only and never reloads; the table name must match a known table,
            // ignoring case.
            return Schema(false).TryGetValue(table, out var cols) && cols.TryGetValue(column, out var c) ? c.Name : null;
        }

        /// <summary>
        /// The columns an insert must fill (NOT NULL without default), each with the empty value of its type, as the
        /// EF model writes the defaults of unset properties.
        /// </summary>
        public IEnumerable<(string Column, object Value)> RequiredColumns(string table)
        {
            if (!Schema(false).TryGetValue(table, out var cols)) yield break;
            foreach (var c in cols.Values.Where(n => n.Required))
            {
                // Types not listed here map to null and are skipped below, so the caller must
                // supply values for those columns itself.
                object value = c.DataType switch
                {
                    "boolean" => false,
                    "smallint" => (short)0,
                    "integer" => 0,
                    "bigint" => 0L,
                    "real" => 0f,
                    "double precision" => 0d,
                    "numeric" => 0m,
                    "text" or "character varying" or "character" or "USER-DEFINED" => string.Empty,
                    "timestamp without time zone" or "timestamp with time zone" or "date" => DateTime.MinValue,
                    "time without time zone" or "interval" => TimeSpan.Zero,
                    "uuid" => Guid.Empty,
                    "bytea" => Array.Empty<byte>(),
                    _ => null,
                };
                if (value != null) yield return (c.Name, value);
            }
        }

        /// <summary>
        /// Doubles embedded quotes, so a"b becomes "a""b"; the quoting also keeps the name's case
        /// as given.
        /// </summary>
        public static string Quote(string identifier) => "\"" + identifier.Replace("\"", "\"\"") + "\"";
        #endregion

        #region execution
        private TResult Run<TResult>(Func<NpgsqlCommand, TResult> action)
        {
            var transaction = m_transaction.Value;
            if (transaction != null)
            {
                // The transaction's connection is not disposed here; EndTransaction disposes it.
                using var tcmd = transaction.Connection.CreateCommand();
                tcmd.Transaction = transaction;
                return action(tcmd);
            }
            using var con = OpenConnection();
            using var cmd = con.CreateCommand();
            return action(cmd);
        }

        private static void Prepare(NpgsqlCommand cmd, string sql, CommandType type, IEnumerable<DbParameter> parameters)
        {
            cmd.CommandText = sql;
            cmd.CommandType = type;
            if (parameters == null) return;
            foreach (var p in parameters)
            {
                // Npgsql parameters are added as they are. Other parameters are copied by name
                // with the leading @ removed ("@id" becomes "id"), and a null value is sent as
                // DBNull.Value.
                if (p is NpgsqlParameter np) cmd.Parameters.Add(np);
                else cmd.Parameters.AddWithValue(p.ParameterName.TrimStart('@'), p.Value ?? DBNull.Value);
            }
        }

        public void ExecuteReader(string sql, Action<IDataRecord> callback, CommandType type = CommandType.Text, params DbParameter[] parameters)
        {
            Run(cmd =>
            {
                Prepare(cmd, sql, type, parameters);
                using var r = cmd.ExecuteReader();
                while (r.Read()) callback(r);
                return 0;
            });
        }

        /// <summary>Hands the open reader to the callback once; the callback reads the rows itself.</summary>
        public void ExecuteReader(string sql, Action<DbDataReader> callback, CommandType type = CommandType.Text, params DbParameter[] parameters)
        {
            Run(cmd =>
            {
                Prepare(cmd, sql, type, parameters);
                using var r = cmd.ExecuteReader();
                callback(r);
                return 0;
            });
        }

        public List<T> ExecuteReaderToList<T>(string sql, Func<IDataRecord, T> map, CommandType type = CommandType.Text, params DbParameter[] parameters)
        {
            var result = new List<T>();
            ExecuteReader(sql, (IDataRecord r) => result.Add(map(r)), type, parameters);
            return result;
        }

        public int ExecuteNonQuery(string sql, params DbParameter[] parameters)
            => Run(cmd => { Prepare(cmd, sql, CommandType.Text, parameters); return cmd.ExecuteNonQuery(); });

        public object PerformExecuteScalar(string sql, params DbParameter[] parameters)
            => Run(cmd => { Prepare(cmd, sql, CommandType.Text, parameters); var v = cmd.ExecuteScalar(); return v == DBNull.Value ? null : v; });

        public int PerformExecuteProcedureScalar(string procedure, params DbParameter[] parameters)
            => Run(cmd => { Prepare(cmd, procedure, CommandType.StoredProcedure, parameters); return Convert.ToInt32(cmd.ExecuteScalar() ?? 0); });

        /// <summary>The result sets of the stored procedure, one table each.</summary>
        public DataSet PerformExecuteProcedureInTables(string procedure, params DbParameter[] parameters)
            => Run(cmd =>
            {
                Prepare(cmd, procedure, CommandType.StoredProcedure, parameters);
                var result = new DataSet();
                using var reader = cmd.ExecuteReader();
                // Load reads one result set and moves on to the next one; after the last set the
                // reader is closed, which ends the loop.
                while (!reader.IsClosed)
                {
                    var table = new DataTable();
                    table.Load(reader);
                    result.Tables.Add(table);
                }
                return result;
            });
        #endregion

        #region transactions
        public void StartTransaction()
        {
            // Transactions cannot be nested within one flow.
            if (m_transaction.Value != null) throw new InvalidOperationException("A transaction is already open.");
            // The connection stays open until EndTransaction disposes it.
            m_transaction.Value = OpenConnection().BeginTransaction();
        }

        /// <summary>Commits (or rolls back) the open transaction and returns its number, 0 when none was open.</summary>
        public int EndTransaction(bool commit = true)
        {
            var transaction = m_transaction.Value;
            if (transaction == null) return 0;
            // The connection is captured before the commit so that it can still be disposed
            // afterwards.
            var connection = transaction.Connection;
            try
            {
                if (commit) transaction.Commit(); else transaction.Rollback();
                // The number counts transactions ended by this instance: the first one ended
                // returns 1.
                return System.Threading.Interlocked.Increment(ref m_transactionCount);
            }
            catch
            {
                // When a commit or rollback throws, a rollback is attempted before the exception
                // is passed on.
                transaction.Rollback();
                throw;
            }
            finally
            {
                transaction.Dispose();
                connection?.Dispose();
                // The slot is cleared even after a failure, so the next StartTransaction in this
                // flow does not throw.
                m_transaction.Value = null;
            }
        }
        #endregion
    }
}
