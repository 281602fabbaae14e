using System.Drawing;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A status of contract dates (proposed, tentative, confirmed) with its display color (table ContractDateStatuses).</summary>
    [ts_Table("ContractDateStatusId", "ContractDateStatuses", "ContractDateStatus")]
    public class ts_DataPersContractDateStatus : ts_DataBase
    {
        /// <summary>The stages of a contract date, ordered: a later stage includes the earlier ones.</summary>
        public enum CDStatusTyp
        {
            Proposed = 0,
            Tentative = 1,
            Bestätigt = 2,
        }

        public int ContractDateStatusId => Get<int>("ContractDateStatusId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string NameShort { get => Get<string>("NameShort"); set => Set("NameShort", value); }
        public CDStatusTyp StatusTyp { get => Get<CDStatusTyp>("StatusTyp"); set => Set("StatusTyp", value); }
        public Color ForeColor
        {
            get => Get<int?>("ForeColor") is int c && c != 0 ? Color.FromArgb(c) : Color.Empty;
            set => Set("ForeColor", value.IsEmpty ? null : value.ToArgb());
        }

        public override string ToString() => Name;
    }
}
