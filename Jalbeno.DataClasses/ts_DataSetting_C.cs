/*
 * Stores typed values in the Settings table by section, key and optional context, either globally
 * or for the current user. Every getter and setter goes through Find, which builds a SettingFilter
 * and takes the first matching row. Store then updates that row, or creates one, and saves it.
 * Values are kept as text: setters pass them through Serialization.Serialize, and getters hand the
 * stored text, or null when no row matches, to Serialization.Deserialize together with the
 * default. The user variants need ts_evt.Security.User and throw before any query when it is
 * missing.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Settings rows, and the static access to one setting by section, key and optional context. A user setting
    /// belongs to the current user (ts_evt.Security.User).
    /// </summary>
    public class ts_DataSetting_C : ts_DataBase_C<ts_DataSetting>
    {
        public ts_DataSetting_C(TsDBA connection) : base(connection) { }
        /// <summary>
        /// Loads the rows that match the filter; Find, GetGlobalSettings and DeleteSetting each
        /// build a new filter per call.
        /// </summary>
        public ts_DataSetting_C(TsDBA connection, SettingFilter filter) : base(connection, filter, null) { }

        /// <summary>
        /// Adds equality conditions to the query. A null Section, KeyName or Context adds no
        /// condition on that column, so a null Context matches rows of any context, not only rows
        /// without one.
        /// </summary>
        public class SettingFilter : ts_DataFilter
        {
            public string Section { get; set; }
            public string KeyName { get; set; }
            public string Context { get; set; }
            /// <summary>Null: global rows; otherwise the rows of that user.</summary>
            public int? UserId { get; set; }

            protected internal override void Apply(ts_Query q)
            {
                if (Section != null) q.Equal("Section", Section);
                if (KeyName != null) q.Equal("KeyName", KeyName);
                if (Context != null) q.Equal("Context", Context);
                // Always applied: without a UserId only global rows match; with one, only
                // non-global rows match, narrowed further to that user through UC.
                q.Equal("IsGlobalSetting", UserId == null);
                if (UserId != null) q.Equal("UC", UserId);
            }
        }

        /// <summary>
        /// Evaluated on every user call, before Find or Store runs, and throws
        /// InvalidOperationException when there is no security context or no user.
        /// </summary>
        private static int CurrentUserId => ts_evt.Security?.User?.UserID ?? throw new InvalidOperationException("User settings need a current user.");

        /// <summary>
        /// Returns the first row in the order the loader yields; when context is null, rows of
        /// every context qualify.
        /// </summary>
        private static ts_DataSetting Find(string section, string key, string context, int? userId)
            => new ts_DataSetting_C(ts_evt.aktConnection, new SettingFilter { Section = section, KeyName = key, Context = context, UserId = userId }).FirstOrDefault();

        /// <summary>
        /// Updates the found row's DataValue or creates a new row. For example,
        /// SetGlobalSetting("Grid", "Width", 200) with no matching row creates Section Grid,
        /// KeyName Width, a null Context and IsGlobalSetting true, then stores the serialized 200.
        /// </summary>
        private static void Store(string section, string key, string context, int? userId, string value)
        {
            var row = Find(section, key, context, userId);
            if (row == null)
            {
                // IsGlobalSetting follows from whether a user id was passed, so a user row is
                // created as non-global.
                row = new ts_DataSetting { Connection = ts_evt.aktConnection, Section = section, KeyName = key, Context = context, IsGlobalSetting = userId == null };
            }
            row.DataValue = value;
            // Save is called on every Store, for new and found rows alike.
            row.Save();
        }

        /// <summary>
        /// Passes text the caller already holds, such as a SettingList value, straight to
        /// Serialization.Deserialize.
        /// </summary>
        public static T Deserialize<T>(string text, T defaultValue) => Serialization.Deserialize(text, defaultValue);

        /// <summary>Where a known global setting is stored (section "Settings", key its name) and the value it has by default.</summary>
        public static DefaultGlobalSetting GetDefaultGlobalSetting(ts_DataSetting.eSetting setting, ts_DataSetting.eType type, string defaultValue)
            => new DefaultGlobalSetting("Settings", setting.ToString(), type, defaultValue);

        /// <summary>A known global setting: section, key, kind of value and default value (text).</summary>
        public sealed record DefaultGlobalSetting(string Section, string Key, ts_DataSetting.eType Type, string DefaultValue);

        /// <summary>
        /// The overloads without a context pass null, which adds no Context condition; those
        /// without a default pass default(T).
        /// </summary>
        public static T GetGlobalSetting<T>(string section, string key) => GetGlobalSetting(section, key, null, default(T));
        public static T GetGlobalSetting<T>(string section, string key, T defaultValue) => GetGlobalSetting(section, key, null, defaultValue);
        /// <summary>
        /// Reads global rows only (UserId null); a missing row hands null text and the default to
        /// Serialization.Deserialize.
        /// </summary>
        public static T GetGlobalSetting<T>(string section, string key, string context, T defaultValue)
            => Serialization.Deserialize(Find(section, key, context, null)?.DataValue, defaultValue);
        /// <summary>
        /// For types known only at run time: the default replaces any null result of Deserialize,
        /// including the one for a missing row.
        /// </summary>
        public static object GetGlobalSetting(Type type, string section, string key, string context, object defaultValue)
            => Serialization.Deserialize(type, Find(section, key, context, null)?.DataValue) ?? defaultValue;

        /// <summary>
        /// The null context goes to Store and, when a row is created, into its Context column.
        /// </summary>
        public static void SetGlobalSetting<T>(string section, string key, T value) => SetGlobalSetting(section, key, null, value);
        /// <summary>
        /// Serialization.Serialize turns the value into the text kept in DataValue; the Type
        /// overload does the same for values whose type is known only at run time.
        /// </summary>
        public static void SetGlobalSetting<T>(string section, string key, string context, T value) => Store(section, key, context, null, Serialization.Serialize(value));
        public static void SetGlobalSetting(Type type, string section, string key, string context, object value) => Store(section, key, context, null, Serialization.Serialize(type, value));

        /// <summary>
        /// The user getters mirror the global ones but filter by CurrentUserId, so each call throws
        /// when there is no current user.
        /// </summary>
        public static T GetUserSetting<T>(string section, string key) => GetUserSetting(section, key, null, default(T));
        public static T GetUserSetting<T>(string section, string key, T defaultValue) => GetUserSetting(section, key, null, defaultValue);
        /// <summary>
        /// Only non-global rows of the current user match; a missing row leaves the result to
        /// Deserialize with the default.
        /// </summary>
        public static T GetUserSetting<T>(string section, string key, string context, T defaultValue)
            => Serialization.Deserialize(Find(section, key, context, CurrentUserId)?.DataValue, defaultValue);
        public static object GetUserSetting(Type type, string section, string key, string context, object defaultValue)
            => Serialization.Deserialize(type, Find(section, key, context, CurrentUserId)?.DataValue) ?? defaultValue;

        /// <summary>
        /// Writes through Store with the current user's id; a newly created row gets
        /// IsGlobalSetting false.
        /// </summary>
        public static void SetUserSetting<T>(string section, string key, T value) => SetUserSetting(section, key, null, value);
        public static void SetUserSetting<T>(string section, string key, string context, T value) => Store(section, key, context, CurrentUserId, Serialization.Serialize(value));
        public static void SetUserSetting(Type type, string section, string key, string context, object value) => Store(section, key, context, CurrentUserId, Serialization.Serialize(type, value));

        /// <summary>All global settings of a section, by key name (the row without context wins over those with one).</summary>
        public static SettingList GetGlobalSettings(string section)
        {
            var list = new SettingList();
            // The filter sets only Section, so rows of every key and context match, and a null
            // UserId keeps them global. Ordering rows without a context first lets TryAdd keep
            // their value, because it ignores later duplicates. Example: Width with no context =
            // 100 and Width with context X = 200 yields Width = 100.
            foreach (var row in new ts_DataSetting_C(ts_evt.aktConnection, new SettingFilter { Section = section }).OrderBy(r => string.IsNullOrEmpty(r.Context) ? 0 : 1))
                list.TryAdd(row.KeyName, row.DataValue);
            return list;
        }

        /// <summary>The stored texts of a section by key name, read as typed values on demand.</summary>
        public class SettingList : System.Collections.Generic.Dictionary<string, string>
        {
            /// <summary>
            /// Keys are compared ignoring case, so GetSetting("width") finds "Width", and keys that
            /// differ only in case collapse to the first one added in GetGlobalSettings.
            /// </summary>
            public SettingList() : base(StringComparer.OrdinalIgnoreCase) { }

            public T GetSetting<T>(string key) => GetSetting(key, default(T));
            /// <summary>
            /// A missing key returns the default without calling Deserialize.
            /// </summary>
            public T GetSetting<T>(string key, T defaultValue) => TryGetValue(key, out var text) ? Serialization.Deserialize(text, defaultValue) : defaultValue;
            /// <summary>
            /// Reads every key as T with default(T) as the fallback, in the dictionary's
            /// enumeration order.
            /// </summary>
            public System.Collections.Generic.IEnumerable<T> GetSettings<T>() => GetKeyAndSettings<T>().Select(t => t.Item2);
            public System.Collections.Generic.IEnumerable<Tuple<string, T>> GetKeyAndSettings<T>() => Keys.Select(k => Tuple.Create(k, GetSetting<T>(k)));
        }

        /// <summary>Deletes the global setting of that section and key (all contexts).</summary>
        public static void DeleteSetting(string section, string key)
        {
            // ToList reads all matching rows first, then deletes them one by one; with UserId left
            // null, rows belonging to users are not matched.
            foreach (var row in new ts_DataSetting_C(ts_evt.aktConnection, new SettingFilter { Section = section, KeyName = key }).ToList()) row.Delete();
        }
    }
}
