using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Connection
{
    /// <summary>The version of a module's database scripts (table Nvdata); ByModulScript 1 is the database itself.</summary>
    [ts_Table("NvdataId", "Nvdata")]
    public class ts_DataVersion : ts_DataBase
    {
        /// <summary>The database schema version this data layer reads (that of the EF model, GeneratedDbContextSchemaVersion).</summary>
        public const int RequiredMajor = 4;
        public const int RequiredMinor = 244;

        public int NvdataId => Get<int>("NvdataId");
        public int ByModulScript { get => Get<int>("ByModulScript"); set => Set("ByModulScript", value); }
        public int Major { get => Get<int>("Major"); set => Set("Major", value); }
        public int Minor { get => Get<int>("Minor"); set => Set("Minor", value); }
        public int Build { get => Get<int>("Build"); set => Set("Build", value); }

        /// <summary>Whether the database's version row has the major and minor version this layer reads; otherwise the
        /// reason says what was found.</summary>
        public static bool CheckRequiredDatabaseVersion(out string mismatchReason)
        {
            var version = new ts_DataVersion_C(ts_evt.aktConnection).FirstOrDefault(n => n.ByModulScript == 1);
            if (version == null)
            {
                mismatchReason = $"The database has no version row; version {RequiredMajor}.{RequiredMinor} is required.";
                return false;
            }
            if (version.Major != RequiredMajor || version.Minor != RequiredMinor)
            {
                mismatchReason = $"The database has version {version.Major}.{version.Minor}.{version.Build}; version {RequiredMajor}.{RequiredMinor} is required.";
                return false;
            }
            mismatchReason = null;
            return true;
        }
    }
}
