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

        public bool IsFemale => IsMale == false;
        public bool IsCompany => SalutationType == SalutationType.Company;
        public bool IsPerson => !IsCompany;
        /// <summary>The sex as a key: "m", "f", or empty when the salutation names none.</summary>
        public string Sex => IsMale switch { true => "m", false => "f", _ => string.Empty };
        /// <summary>The sex as a word (German, like the other texts of the salutation).</summary>
        public string SexLocalized => IsMale switch { true => "männlich", false => "weiblich", _ => string.Empty };

        public static bool IsPersonMale(ts_DataPerson person) => person?.DataAnrede?.IsMale == true;
        public static bool IsPersonFemale(ts_DataPerson person) => person?.DataAnrede?.IsMale == false;
        /// <summary>A sort key: men first, then women, then persons of no stated sex.</summary>
        public static int SortByGender(ts_DataPerson person) => IsPersonMale(person) ? 0 : IsPersonFemale(person) ? 1 : 2;
    }
}
