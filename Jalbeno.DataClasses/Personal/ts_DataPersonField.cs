namespace Jalbeno.DataClasses.Personal
{
    /// <summary>A configurable person field (table PersonFields).</summary>
    [ts_Table("PersonFieldId", "PersonFields", "PersonField")]
    public class ts_DataPersonField : ts_DataBase
    {
        /// <summary>Person fields the program itself reads, by their number (column KnownField).</summary>
        public enum KnownPersonFields
        {
            /// <summary>The biography, person field 23.</summary>
            Biography = 23,
            PersonDataField23 = Biography,
            GermanBiography = Biography,
            PersonDescr = Biography,
            /// <summary>The English biography, person field 33.</summary>
            BiographyEnglish = 33,
            PersonDataField33 = BiographyEnglish,
            EnglishBiography = BiographyEnglish,
            PersonDescr_English = BiographyEnglish,
        }

        public int PersonFieldId => Get<int>("PersonFieldId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public FieldDataType DataType { get => Get<FieldDataType>("DataType"); set => Set("DataType", value); }

        public KnownPersonFields? KnownField => Get<KnownPersonFields?>("KnownField");

        public override string ToString() => Name;
    }
}
