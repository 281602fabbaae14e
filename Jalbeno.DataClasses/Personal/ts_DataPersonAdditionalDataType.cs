/*
 * A named type of supplementary person data; ts_DataPersonAdditionalData reads its Name from this
 * table by type id.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A type of supplementary person data (table PersonAdditionalDataTypes).</summary>
    [ts_Table("PersonAdditionalDataTypeId", "PersonAdditionalDataTypes", "PersonAdditionalDataType")]
    public class ts_DataPersonAdditionalDataType : ts_DataBase
    {
        public int PersonAdditionalDataTypeId => Get<int>("PersonAdditionalDataTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }

        /// <summary>
        /// Null when no name is stored.
        /// </summary>
        public override string ToString() => Name;
    }
}
