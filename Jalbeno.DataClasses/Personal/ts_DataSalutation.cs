namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A salutation, e.g. "Herr" (table Salutations).</summary>
    [ts_Table("SalutationId", "Salutations", "Salutation")]
    public class ts_DataSalutation : ts_DataBase
    {
        public int SalutationId => Get<int>("SalutationId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string SalutationInAddress { get => Get<string>("SalutationInAddress"); set => Set("SalutationInAddress", value); }
        public string Suffix { get => Get<string>("Suffix"); set => Set("Suffix", value); }
        public SalutationType SalutationType { get => Get<SalutationType>("SalutationType"); set => Set("SalutationType", value); }
        public bool? IsMale { get => Get<bool?>("IsMale"); set => Set("IsMale", value); }

        public override string ToString() => Name;
    }
}
