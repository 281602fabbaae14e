/*
 * Row of the CastStatus table with typed column accessors; the CastStatusTyp enum maps the integer
 * CastStatusTyp column, and ToString shows the status's Name.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A cast status (table CastStatus).</summary>
    [ts_Table("CastStatusId", "CastStatus", "CastStatuses")]
    public class ts_DataCastStatus : ts_DataBase
    {
        /// <summary>What a status means for the cast (CastStatus.CastStatusTyp).</summary>
        public enum CastStatusTyp
        {
            /// <summary>
            /// Members are matched to the stored integers, so renumbering any member changes what
            /// existing rows mean.
            /// </summary>
            Normal = 0,
            Request = 1,
            Option = 2,
            Canceled = 3,
            aktiv = 4,
            ContractSigned = 5,
            Leporello = 6,
            Choir = 7,
            Solo = 8,
            Orchestra = 9,
        }

        public int CastStatusId => Get<int>("CastStatusId");
        /// <summary>
        /// The property name differs from its column, CastStatusTyp, which is the name Get and Set
        /// need.
        /// </summary>
        public CastStatusTyp CastStatus { get => Get<CastStatusTyp>("CastStatusTyp"); set => Set("CastStatusTyp", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string NameShort { get => Get<string>("NameShort"); set => Set("NameShort", value); }
        /// <summary>
        /// A plain integer column; this class does not order by it itself.
        /// </summary>
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool DefaultSecretState { get => Get<bool>("DefaultSecretState"); set => Set("DefaultSecretState", value); }
        /// <summary>The status's text colour (a Win32 colour value; Color.Empty when none).</summary>
        public System.Drawing.Color ForeColor => Get<int?>("ForeColor") is int c ? System.Drawing.ColorTranslator.FromWin32(c) : System.Drawing.Color.Empty;

        public override string ToString() => Name;
    }
}
