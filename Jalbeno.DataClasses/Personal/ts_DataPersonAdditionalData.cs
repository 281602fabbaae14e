/*
 * Holds one supplementary value of a person together with its type id. It finds the type's name
 * with a direct query on the type table and caches it until the type id changes.
 */
using System.Data;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A supplementary datum of a person: a value of a person additional data type (table PersonAdditionalData).</summary>
    [ts_Table("PersonAdditionalDataId", "PersonAdditionalData", "PersonAdditionalDatas")]
    public class ts_DataPersonAdditionalData : ts_DataBase
    {
        private string m_name;

        public int PersonAdditionalDataId => Get<int>("PersonAdditionalDataId");
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        /// <summary>
        /// Clearing the cached name makes Name query the new type on its next read.
        /// </summary>
        public int PersonAdditionalDataTypeId { get => Get<int>("PersonAdditionalDataTypeId"); set { Set("PersonAdditionalDataTypeId", value); m_name = null; } }
        /// <summary>The value (PersonAdditionalData.ZDText).</summary>
        public string ZDValue { get => Get<string>("ZDText"); set => Set("ZDText", value); }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PersonId);

        /// <summary>The name of the datum's type (PersonAdditionalDataTypes.Name).</summary>
        public string Name
        {
            get
            {
                // A null result is not cached, so a missing type is queried again on each read.
                if (m_name != null) return m_name;
                var con = Connection ?? ts_evt.aktConnection;
                var table = con?.FindTable("PersonAdditionalDataTypes", "PersonAdditionalDataType");
                // Without a connection or the type table, Name is null and nothing is cached.
                if (table == null) return null;
                var q = new ts_Query(con, table).Equal("PersonAdditionalDataTypeId", PersonAdditionalDataTypeId);
                // Reads the Name column of the first row with the type id; the assignment caches
                // it.
                return m_name = con.ExecuteReaderToList(q.ToSql(), r => r[con.FindColumn(table, "Name")] as string, CommandType.Text, q.Parameters.ToArray()).FirstOrDefault();
            }
        }

        /// <summary>
        /// With no type name found, the text starts with ": ".
        /// </summary>
        public override string ToString() => $"{Name}: {ZDValue}";
    }
}
