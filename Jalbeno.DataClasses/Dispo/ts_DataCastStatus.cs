namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A cast status (table CastStatus).</summary>
    [ts_Table("CastStatusId", "CastStatus", "CastStatuses")]
    public class ts_DataCastStatus : ts_DataBase
    {
        /// <summary>What a status means for the cast (CastStatus.CastStatusTyp).</summary>
        public enum CastStatusTyp
        {
            Normal = 0,
            Request = 1,
            Option = 2,
            Canceled = 3,
        }

        public int CastStatusId => Get<int>("CastStatusId");
        public CastStatusTyp CastStatus { get => Get<CastStatusTyp>("CastStatusTyp"); set => Set("CastStatusTyp", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string NameShort { get => Get<string>("NameShort"); set => Set("NameShort", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public bool DefaultSecretState { get => Get<bool>("DefaultSecretState"); set => Set("DefaultSecretState", value); }

        public override string ToString() => Name;
    }
}
