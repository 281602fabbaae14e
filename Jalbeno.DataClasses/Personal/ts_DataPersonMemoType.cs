/*
 * Represents a kind of contact note, a row of PersonMemoTypes, with a name and an optional
 * communication medium.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A kind of contact note (table PersonMemoTypes).</summary>
    [ts_Table("PersonMemoTypeId", "PersonMemoTypes", "PersonMemoType")]
    public class ts_DataPersonMemoType : ts_DataBase
    {
        public int PersonMemoTypeId => Get<int>("PersonMemoTypeId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        /// <summary>
        /// The value is written as a nullable short, so the column holds the medium's number, or
        /// null when there is none.
        /// </summary>
        public ts_dataMemoType? CommunicationMedium { get => Get<ts_dataMemoType?>("CommunicationMedium"); set => Set("CommunicationMedium", (short?)value); }

        public override string ToString() => Name;
    }
}
